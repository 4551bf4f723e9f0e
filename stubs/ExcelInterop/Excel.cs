// Stand-in for Microsoft Excel through COM (Microsoft.Office.Interop.Excel): only the types and
// members LorriRio calls. A workbook is opened and saved as .xlsx through ClosedXML; an .xls is
// read through ExcelDataReader for its sheet names alone (blank sheets of those names).
using System;
using System.Collections;
using System.IO;
using System.Linq;
using ClosedXML.Excel;
using ExcelDataReader;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlPlatform { xlMacintosh = 1, xlWindows = 2, xlMSDOS = 3 }

    public enum XlSaveAsAccessMode { xlNoChange = 1, xlShared = 2, xlExclusive = 3 }

    /// <summary>
    /// The stand-in runs inside the program: it has no window (Hwnd 0) and nothing to quit.
    /// </summary>
    public class _Application
    {
        public Application Application { get { return (Application)this; } }
        public int Hwnd { get { return 0; } }
        public Workbooks Workbooks { get; } = new Workbooks();
        public void Quit() { }
    }

    public class Application : _Application { }

    public class ApplicationClass : Application { }

    public class Workbooks
    {
        /// <summary>
        /// Only Filename counts; the other 14 arguments of Excel's Open are taken and ignored.
        /// </summary>
        public Workbook Open(string Filename, params object[] Options)
        {
            if (!Path.GetExtension(Filename).Equals(".xls", StringComparison.OrdinalIgnoreCase))
                return new Workbook(new XLWorkbook(Filename));
            XLWorkbook objBook = new XLWorkbook();
            using (FileStream objStream = File.OpenRead(Filename))
            using (IExcelDataReader objReader = ExcelReaderFactory.CreateReader(objStream))
                do objBook.AddWorksheet(objReader.Name); while (objReader.NextResult());
            return new Workbook(objBook);
        }
    }

    public class Workbook : IDisposable
    {
        internal XLWorkbook Book;

        internal Workbook(XLWorkbook book) { Book = book; }

        public Sheets Sheets { get { return new Sheets(Book); } }
        public Sheets Worksheets { get { return Sheets; } }

        /// <summary>Saves as .xlsx under Filename; the other 11 arguments are ignored.</summary>
        public void SaveAs(object Filename, params object[] Options)
        {
            Book.SaveAs(Filename.ToString());
        }

        /// <summary>Closes without saving, whatever the arguments say.</summary>
        public void Close(params object[] Options)
        {
            Dispose();
        }

        public void Dispose()
        {
            if (Book != null) Book.Dispose();
            Book = null;
        }
    }

    public class Sheets : IEnumerable
    {
        private readonly XLWorkbook Book;

        internal Sheets(XLWorkbook book) { Book = book; }

        public int Count { get { return Book.Worksheets.Count; } }

        /// <summary>A sheet by its name or its 1-based position.</summary>
        public object this[object Index]
        {
            get { return new Worksheet { Sheet = Index is string ? Book.Worksheet((string)Index) : Book.Worksheet(Convert.ToInt32(Index)) }; }
        }

        public IEnumerator GetEnumerator()
        {
            return Book.Worksheets.Select(x => new Worksheet { Sheet = x }).GetEnumerator();
        }
    }

    public class Worksheet
    {
        internal IXLWorksheet Sheet;

        public string Name { get { return Sheet.Name; } }

        public void Activate() { }

        public Range get_Range(object Cell1, object Cell2)
        {
            return new Range(Sheet.Range(Cell1 + ":" + Cell2));
        }

        /// <summary>The whole sheet: Cells[row, column] is one cell, its column a letter or a number.</summary>
        public Range Cells { get { return new Range(Sheet.Range("A1")); } }
    }

    public class Range
    {
        private readonly IXLRange Rng;

        internal Range(IXLRange rng) { Rng = rng; }

        public object this[object RowIndex, object ColumnIndex]
        {
            get
            {
                IXLCell objCell = ColumnIndex is string ? Rng.Worksheet.Cell(Convert.ToInt32(RowIndex), (string)ColumnIndex) : Rng.Worksheet.Cell(Convert.ToInt32(RowIndex), Convert.ToInt32(ColumnIndex));
                return new Range(objCell.AsRange());
            }
        }

        /// <summary>
        /// A single value fills every cell of the range; a 2-D array fills the range from its top
        /// left cell, cut to the range's size (an array with no rows writes nothing).
        /// </summary>
        public object Value2
        {
            set
            {
                Array objArray = value as Array;
                if (objArray == null || objArray.Rank != 2)
                {
                    Rng.Value = value ?? "";
                    return;
                }
                for (int i = 0; i < Math.Min(objArray.GetLength(0), Rng.RowCount()); i++)
                    for (int j = 0; j < Math.Min(objArray.GetLength(1), Rng.ColumnCount()); j++)
                        Rng.Cell(i + 1, j + 1).Value = objArray.GetValue(i, j) ?? "";
            }
        }
    }
}
