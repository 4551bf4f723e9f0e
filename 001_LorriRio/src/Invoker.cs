using System.Threading;
using System.Windows.Forms;

namespace LorriRio
{
    /// <summary>
    /// Shows a common dialog from the background worker on a thread of its own (STA, as the
    /// dialog needs) and returns its result.
    /// </summary>
    public class Invoker
    {
        public CommonDialog InvokeDialog;
        private DialogResult InvokeResult;

        public Invoker(CommonDialog dialog)
        {
            InvokeDialog = dialog;
        }

        public DialogResult Invoke()
        {
            Thread InvokeThread = new Thread(new ThreadStart(() => { InvokeResult = InvokeDialog.ShowDialog(); }));
            InvokeThread.SetApartmentState(ApartmentState.STA);
            InvokeThread.Start();
            InvokeThread.Join();
            return InvokeResult;
        }
    }
}
