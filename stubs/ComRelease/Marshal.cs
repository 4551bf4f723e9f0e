// Stand-in for System.Runtime.InteropServices.Marshal's COM release (ReleaseComObject,
// FinalReleaseComObject), compiled into LorriRio: under Mono they throw for any object that is
// not a COM object, and the code calls them on the stand-in Excel's objects. Here the release
// disposes what holds a resource (a stand-in workbook) and leaves anything else alone.
using System;

namespace System.Runtime.InteropServices
{
    internal static class Marshal
    {
        public static int ReleaseComObject(object o)
        {
            IDisposable objDisposable = o as IDisposable;
            if (objDisposable != null) objDisposable.Dispose();
            return 0;
        }

        public static int FinalReleaseComObject(object o)
        {
            return ReleaseComObject(o);
        }
    }
}
