/*
 * Runs the CRILC return (form 1011) through the database procedures and through the main window.
 * One test puts rows straight into CRILC_LARGEBORR and calls the validation procedures in a fixed
 * order. The other tests copy the sample workbook, edit its LargeBorrowers sheet and run Generate
 * Instance. They then read back three things: the rendered workbook, the Error.xml or Warning.xml
 * file, and the last InstanceLog.xml row for 1011. The Generate helper empties
 * Repository/Instance/1011 before each run, so each Single() lookup finds only that run's file.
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
    /// <summary>CRILC (1011): its input workbook through the main window, and the procedures that check its input table in MariaDB.</summary>
    public class CrilcInputTests
    {
        [Fact]
        public void Procedures_ListNonNumericAmountsMalformedPansAndPansThePanMasterLacks()
        {
            // The parameters build four rows: 25A0 as FundedLimit, a malformed PAN (AB12), an
            // all-empty row (@p8 is the empty string in every column), and a PAN panmaster lacks.
            // Only AAACA1234F is put into panmaster, and INSERT IGNORE skips it rather than
            // failing if it is already there.
            Rows("CALL Sp_DeleteAllData(); INSERT IGNORE INTO panmaster VALUES (@p0, @p1);"
                + "INSERT INTO CRILC_LARGEBORR (PAN, BorrowerName, FundedLimit, AggregateExposure) VALUES (@p0, @p2, @p3, @p4), (@p5, @p6, @p7, @p8), (@p8, @p8, @p8, @p8), (@p9, @p10, @p11, @p12);"
                + "CALL SP_VALIDATE_INTEGER(); CALL Sp_DeleteAllDataWithNullValues(); CALL Sp_ValidateData(@p13); CALL Sp_ValidateWarnings();",
                "AAACA1234F", "ALPHA STEELS LIMITED", "ALPHA", "25A0", "-1.5", "AB12", "BETA", "10", "", "ZZZZZ9999Z", "ZETA", "1", "2", "CRILC");

            // Only 25A0 is reported as not numeric: the -1.5 exposure passes, and so do the empty
            // values of the AB12 row and of the blank row.
            Assert.Equal(new[] { "LargeBorrowers|FundedLimit|25A0|AAACA1234F" }, Rows("SELECT * FROM VALIDATE_INTEGER"));
            // The malformed PAN is the only error row. It carries the sheet, the message, and the
            // PAN and BorrowerName column/value pairs.
            Assert.Equal(new[] { "LargeBorrowers|PAN is not of the form AAAAA9999A|PAN|AB12|BorrowerName|BETA" }, Rows("SELECT * FROM VALIDATIONDTL"));
            // Both PANs missing from panmaster are warnings, the malformed one included. ORDER BY
            // keeps the check independent of row order.
            Assert.Equal(new[] { "AB12", "ZZZZZ9999Z" }, Rows("SELECT ErrorValue FROM VALIDATIONDTL_WARNING ORDER BY 1"));
            // Of the four rows inserted, three remain: Sp_DeleteAllDataWithNullValues removed the
            // all-empty row, while rows with errors or warnings stay.
            Assert.Equal(3, Rows("SELECT PAN FROM CRILC_LARGEBORR").Length);
        }

        /// <summary>Generate Instance on a copy of the sample, changed by edit, for period end 30-Nov-2026; returns the messages shown.</summary>
        static List<string> Generate(Action<IXLWorksheet> edit, params DialogResult[] answers)
        {
            // Makes the relative Repository paths below resolve against the test output folder.
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            foreach (string old in Directory.GetFiles(Directory.CreateDirectory("Repository/Instance/1011").FullName))
                File.Delete(old);
            // The edited workbook is saved as a separate copy, so the sample under Repository
            // stays as shipped for every later run.
            string book = Path.GetFullPath("CRILC copy.xlsx");
            using (XLWorkbook wb = new XLWorkbook("Repository/Sample Files/CRILC_Input File.xlsx"))
            {
                edit(wb.Worksheet("LargeBorrowers"));
                wb.SaveAs(book);
            }
            FrmCreateInstance f = Open();
            Fill(f, 1011, new DateTime(2026, 11, 30), book);
            List<string> texts = MainWindow.Generate(f, answers);
            f.Close();
            return texts;
        }

        static XElement LastLog()
        {
            // Takes the last row for 1011 in document order, which the tests treat as the run just
            // made.
            return XDocument.Load("Repository/XmlDataBase/InstanceLog.xml").Root.Elements("Row").Last(r => (string)r.Attribute("FormId") == "1011");
        }

        [Fact]
        public void SampleIsRenderedInSec1AndBadCopiesGiveErrorOrWarningFiles()
        {
            // An unedited copy generates without messages before the success text, and the log
            // status is 11.
            Assert.Equal("Instance generated successfully", Generate(s => { }).Last());
            Assert.Equal("11", (string)LastLog().Attribute("Status"));
            // The CRILC rendered workbook is found under Repository/Render/1011, not in the
            // instance folder.
            using (XLWorkbook book = new XLWorkbook("Repository/Render/1011/" + (string)LastLog().Attribute("RenderedExcel")))
            {
                IXLWorksheet sec1 = book.Worksheet("Sec-1 Exp_LargeBorr");
                // Row 20 holds the first borrower in columns A to L. The two empty fields between
                // IRON AND STEEL and the bank name are columns J and K.
                Assert.Equal("1|AAACA1234F|ALPHA STEELS LIMITED|335800ALPHASTEEL0001|L27100MH1990PLC012345|GRP001|ALPHA GROUP|IND04|IRON AND STEEL|||NORTHERN BANK LIMITED", string.Join("|", Enumerable.Range(1, 12).Select(c => sec1.Cell(20, c).GetString())));
                // Rows 21 and 22 hold the next two PANs and row 23 is empty, so exactly three
                // borrowers are written.
                Assert.Equal(new[] { "AABCB2345G", "AACCG3456H", "" }, new[] { 21, 22, 23 }.Select(r => sec1.Cell(r, 2).GetString()));
                Assert.Equal(25000, sec1.Cell("AG20").GetDouble());
                Assert.Equal("Central Repository of Information on Large Credits|CRILC|Coastal Merchants Bank Ltd.", string.Join("|", new[] { "B4", "B5", "B6" }.Select(c => book.Worksheet("General Information").Cell(c).GetString())));
                Assert.Equal("R K Sharma", book.Worksheet("Authorised Signatory").Cell("B4").GetString());
            }

            // J2 becomes 25A0, a non-numeric FundedLimit for the first borrower. Cancel answers
            // the save-folder prompt, and that prompt is the only message shown.
            Assert.Equal("The input file has Validation Errors on it.Please select folder to save error file.", Generate(s => s.Cell("J2").Value = "25A0", DialogResult.Cancel).Single());
            // Single() on both the file list and the root's children means one error entry in one
            // file.
            XElement error = XDocument.Load(Directory.GetFiles("Repository/Instance/1011", "*Error.xml").Single()).Root.Elements().Single();
            // A non-numeric value is written as an Exception element naming the sheet, the column,
            // the value and the row's PAN.
            Assert.Equal("Exception LargeBorrowers FundedLimit 25A0 AAACA1234F", string.Join(" ", error.Name, (string)error.Attribute("SheetName"), (string)error.Attribute("Column"), (string)error.Attribute("Value"), (string)error.Attribute("PAN")));

            // A4 gets a PAN absent from panmaster. This is only a warning, so after the three
            // answers the run goes on to a generated instance.
            List<string> texts = Generate(s => s.Cell("A4").Value = "ZZZZZ9999Z", DialogResult.OK, DialogResult.OK, DialogResult.Yes);
            Assert.Equal("Input Data has 1 Warning(s). Please select folder to save error file.", texts.First());
            Assert.Equal("Instance generated successfully", texts.Last());
            // The warning file named in the log is found in the Saved folder.
            Assert.True(File.Exists("Saved/" + (string)LastLog().Attribute("ErrorFile")));
            Assert.Equal("ZZZZZ9999Z", (string)XDocument.Load(Directory.GetFiles("Repository/Instance/1011", "*Warning.xml").Single()).Root.Element("Warning").Attribute("Value"));
        }

        // An instance whose element the return's schema lacks is rejected: ValidationError.zip, status 5, the message.
        [Fact]
        public void InstanceTheValidatorRejectsGivesValidationErrorZip()
        {
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            // The schema text is kept in memory so it can be written back unchanged.
            string xsd = "Repository/XBRLValidatorConf/CRILC.xsd", schema = File.ReadAllText(xsd);
            // Renaming the AggregateExposure declaration leaves the generated AggregateExposure
            // facts without a schema element.
            File.WriteAllText(xsd, schema.Replace("name=\"AggregateExposure\"", "name=\"Removed\""));
            try
            {
                Assert.Equal("Error in XBRL Validation,instance generated with the Error,Please check error-'ValidationError.zip' file for more details.", Generate(s => { }).Last());
            }
            finally
            {
                // The finally block restores the schema even when the assertion fails, because
                // later tests validate against the same file.
                File.WriteAllText(xsd, schema);
            }
            // Status 5 marks a validator rejection, against 11 for the clean run.
            Assert.Equal("5", (string)LastLog().Attribute("Status"));
            // The ValidationError.zip named in the log stays in Repository/Instance/1011.
            Assert.True(File.Exists("Repository/Instance/1011/" + (string)LastLog().Attribute("ErrorFile")));
            Assert.EndsWith("ValidationError.zip", (string)LastLog().Attribute("ErrorFile"));
        }
    }
}
