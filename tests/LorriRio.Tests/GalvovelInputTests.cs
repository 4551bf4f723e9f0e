/*
 * Covers the GALVOVEL return (form 1009) in three ways. The procedures are checked on hand-built
 * write-off rows. Generate Instance is run with the shipped .xls sample and with a one-row bad
 * workbook. The renderer is called directly for a made-up return 9997 whose totals page takes
 * forty values per row. The Generate helper clears the 1009 instance folder, fills the form for
 * 30-Sep-2026, picks the second bank category, gives Cancel as the only answer and returns the
 * messages shown. A shipped file that a test edits is restored in a finally block, and new data is
 * written under the unused return id 9997.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using ClosedXML.Excel;
using Xunit;
using static LorriRio.Tests.Dialogs;
using static LorriRio.Tests.MainWindow;

namespace LorriRio.Tests
{
    /// <summary>GALVOVEL (1009): its .xls sample through the main window into the Sec-2 WriteOff page, and its rules in the procedures.</summary>
    public class GalvovelInputTests
    {
        [Fact]
        public void Procedures_CheckTheWriteOffAmountsAndPans()
        {
            // Row one has 5O (a letter O) as AmountWrittenOff. Row two has a lower-case PAN,
            // writes off 150 of 100 outstanding and recovers 160 of that 150. Row three is empty
            // in every column.
            Rows("CALL Sp_DeleteAllData(); INSERT INTO GALVOVEL_WRITEOFF (PAN, BorrowerName, AmountOutstanding, AmountWrittenOff, AmountRecovered) VALUES "
                + "(@p0, @p1, @p2, @p3, @p4), (@p5, @p6, @p2, @p7, @p8), (@p9, @p9, @p9, @p9, @p9);"
                + "CALL SP_VALIDATE_INTEGER(); CALL Sp_DeleteAllDataWithNullValues(); CALL Sp_ValidateData(@p10); CALL Sp_ValidateWarnings();",
                "AAAPA1234A", "ALPHA", "100", "5O", "0", "ab12", "BETA", "150", "160", "", "GALVOVEL");

            // Only 5O is flagged as not numeric, reported with its sheet, column and PAN.
            Assert.Equal(new[] { "Sec-2 WriteOff|AmountWrittenOff|5O|AAAPA1234A" }, Rows("SELECT * FROM VALIDATE_INTEGER"));
            // Both errors come from row two, the PAN check first. The amount error's value is the
            // written-off 150, not the outstanding 100.
            Assert.Equal(new[] { "PAN is not of the form AAAAA9999A|ab12", "Amount written off is more than the amount outstanding|150" }, Rows("SELECT ErrorDesc, ErrorValue FROM VALIDATIONDTL"));
            // Recovering 160 of the 150 written off is only a warning, reported with the row's
            // PAN.
            Assert.Equal(new[] { "Sec-2 WriteOff|Amount recovered is more than the amount written off|AmountRecovered|160|PAN|ab12" }, Rows("SELECT * FROM VALIDATIONDTL_WARNING"));
            // The all-empty row is gone, and the two rows with errors or warnings remain.
            Assert.Equal(2, Rows("SELECT PAN FROM GALVOVEL_WRITEOFF").Length);
            // Sp_DeleteAllData leaves the table empty, so no rows carry over into other tests.
            Rows("CALL Sp_DeleteAllData()");
            Assert.Empty(Rows("SELECT PAN FROM GALVOVEL_WRITEOFF"));
        }

        /// <summary>Generate Instance from the workbook, audited, for period end 30-Sep-2026; returns the messages shown.</summary>
        static List<string> Generate(string book)
        {
            // Emptying the folder leaves only this run's files for the *Error.xml lookup.
            foreach (string old in Directory.GetFiles(Directory.CreateDirectory("Repository/Instance/1009").FullName))
                File.Delete(old);
            FrmCreateInstance f = Open();
            Fill(f, 1009, new DateTime(2026, 9, 30), book);
            // Index 1 picks the second entry of the bank category list.
            Get<ComboBox>(f, "cbCategoriesOfBank").SelectedIndex = 1;
            List<string> texts = MainWindow.Generate(f, DialogResult.Cancel);
            f.Close();
            return texts;
        }

        [Fact]
        public void SampleIsRenderedInSec2AndABadPanGivesErrorXml()
        {
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            // The query also gives its template id as a column mapped to PreLnkBaseId, which the row takes from the query.
            string queries = "Repository/XmlDataBase/1009/XML_Query.xml", shipped = File.ReadAllText(queries);
            // If either Replace finds no match, the file is written back with that part unchanged,
            // so both search strings must match the shipped text exactly.
            File.WriteAllText(queries, shipped.Replace(" FROM GALVOVEL_WRITEOFF", ", 3 AS TemplateId FROM GALVOVEL_WRITEOFF").Replace("Remarks~Remarks", "Remarks~Remarks|PreLnkBaseId~TemplateId"));
            try
            {
                Assert.Equal("Instance generated successfully", Generate(Path.GetFullPath("Repository/Sample Files/GALVOVEL_Input File.xls")).Last());
            }
            finally
            {
                // The shipped query file is restored whether or not the run succeeded.
                File.WriteAllText(queries, shipped);
            }
            // Unlike CRILC, the GALVOVEL rendered workbook is found in the instance folder.
            XElement log = XDocument.Load("Repository/XmlDataBase/InstanceLog.xml").Root.Elements("Row").Last(r => (string)r.Attribute("FormId") == "1009");
            using (XLWorkbook book = new XLWorkbook("Repository/Instance/1009/" + (string)log.Attribute("RenderedExcel")))
            {
                IXLWorksheet sec2 = book.Worksheet("Sec-2 WriteOff");
                // Row 12 is the first write-off row, with serial number 1 in column A and the
                // amounts written as whole numbers.
                Assert.Equal("1|AAAPA1234A|Alpha Steel Ltd|Alpha Group|24101|Loss|25000000|20000000|1500000|Technical write-off", string.Join("|", Enumerable.Range(1, 10).Select(c => sec2.Cell(12, c).GetString())));
                // Rows 13 and 14 hold the next two PANs and row 15 is empty, so three rows are
                // written.
                Assert.Equal(new[] { "BBBPB2345B", "CCCPC3456C", "" }, new[] { 13, 14, 15 }.Select(r => sec2.Cell(r, 2).GetString()));
                Assert.Equal("GALVOVEL", book.Worksheet("General Information").Cell("B5").GetString());
                Assert.Equal("R K Sharma", book.Worksheet("Authorised Signatory").Cell("B4").GetString());
            }

            string bad = Path.GetFullPath("GALVOVEL bad.xlsx");
            using (XLWorkbook wb = new XLWorkbook())
            {
                // A2 onward gets one row whose PAN has nine characters. Its amounts (50 of 100
                // written off, nothing recovered) pass the amount rules above, so the PAN is the
                // only fault.
                wb.AddWorksheet("Sec-2 WriteOff").Cell("A2").InsertData(new[] { new object[] { "AAAP1234A", "Alpha Steel Ltd", "Alpha Group", "24101", "Loss", 100, 50, 0, "Short PAN" } });
                wb.SaveAs(bad);
            }
            Assert.Equal("The input file has Validation Errors on it.Please select folder to save error file.", Generate(bad).Last());
            XElement error = XDocument.Load(Directory.GetFiles("Repository/Instance/1009", "*Error.xml").Single()).Root.Elements().Single();
            // A malformed PAN is written as an Error element, while a non-numeric CRILC amount is
            // an Exception.
            Assert.Equal("Error Sec-2 WriteOff PAN AAAP1234A", string.Join(" ", error.Name, (string)error.Attribute("SheetName"), (string)error.Attribute("Column"), (string)error.Attribute("Value")));
        }

        [Fact]
        public void Renderer_WritesEveryRowAndAllFortyValuesOfTheSec1Totals()
        {
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            // Return 9997 gets its own folders, so the shipped 1009 and 1011 data are not touched.
            foreach (string folder in new[] { "XmlDataBase", "BaseRenderer", "Instance" })
                Directory.CreateDirectory("Repository/" + folder + "/9997");
            // The GALVOVEL rendering template is reused for 9997, and the true flag overwrites a
            // copy left by an earlier run.
            File.Copy("Repository/BaseRenderer/1009/RenderingTemp.xlsx", "Repository/BaseRenderer/9997/RenderingTemp.xlsx", true);
            XDocument pages = XDocument.Load("Repository/XmlDataBase/PreLnkBase.xml");
            // Page 9 for return 9997 is added to the shared PreLnkBase.xml and saved, so the
            // renderer can find the Tot Sec-1 page by id.
            pages.Root.Add(new XElement("Row", new XAttribute("ReturnId", 9997), new XAttribute("Id", 9), new XAttribute("Name", "Tot Sec-1"), new XAttribute("IsClmnMap", false)));
            pages.Save("Repository/XmlDataBase/PreLnkBase.xml");
            // Two rows of forty attributes, V0 to V39, where row r holds r*100+c: row 1 runs 100
            // to 139 and row 2 runs 200 to 239.
            new XDocument(new XElement("Document", new[] { 1, 2 }.Select(r => new XElement("Row", Enumerable.Range(0, 40).Select(c => new XAttribute("V" + c, r * 100 + c)), new XAttribute("PreLnkBaseId", 9)))))
                .Save("Repository/XmlDataBase/9997/Staging.xml");
            // ClsRenderer is created by name through reflection. FunPriGetRender takes the return
            // id and instance file name and returns the rendered workbook's file name.
            string rendered = (string)Call(Activator.CreateInstance(typeof(FrmCreateInstance).Assembly.GetType("LorriRio.ClsRenderer")), "FunPriGetRender", 9997, "T_Instance.xml");
            using (XLWorkbook book = new XLWorkbook("Repository/Instance/9997/" + rendered))
                Assert.Equal("139|200|239", string.Join("|", new[] { "BN20", "AA21", "BN21" }.Select(c => book.Worksheet("Sec-1 Exp_LargeBorr").Cell(c).GetString())));
        }
    }
}
