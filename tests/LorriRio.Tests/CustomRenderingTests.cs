using System;
using System.IO;
using System.Linq;
using ClosedXML.Excel;
using Xunit;

namespace LorriRio.Tests
{
    public class CustomRenderingTests
    {
        // Job 9, return 1011: ClsCustomRendering fills a copy of the CRILC template from an instance;
        // with IsCRILCValueActual true the borrower's amounts are divided by 100000.
        [Fact]
        public void CRILCRendering_FillsReturnSignatoryAndBorrowerRow()
        {
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            Directory.CreateDirectory("Repository/Instance/1011");
            string path = "Repository/Instance/1011/Bank_Instance.xml", typed = "";
            foreach (string axis in new[] { "CustomerPermanentAccountNumberAxis", "CustomerNameAxis", "GroupBorrowerCode", "GroupAxis", "IndustryCodeAxis", "IndustryNameAxis" })
                typed += "<d:typedMember dimension='c:" + axis + "'><c:V>" + axis.Substring(0, 6) + "</c:V></d:typedMember>";
            string entity = "<x:entity><x:identifier scheme='s'>B</x:identifier>{0}</x:entity>";
            File.WriteAllText(path, "<x:xbrl xmlns:x='http://www.xbrl.org/2003/instance' xmlns:d='http://xbrl.org/2006/xbrldi' xmlns:c='http://c'>"
                + "<x:context id='asof_2026-11-30'>" + string.Format(entity, "") + "</x:context>"
                + "<x:context id='asof_2026-11-30_B1'>" + string.Format(entity, "<x:segment>" + typed
                + "<d:explicitMember dimension='c:SecAxis'>c:Sec1</d:explicitMember><d:explicitMember dimension='c:RowAxis'>c:Row1</d:explicitMember></x:segment>") + "</x:context>"
                + "<c:ReturnName contextRef='asof_2026-11-30'>CRILC</c:ReturnName>"
                + "<c:NameOfReportingInstitution contextRef='asof_2026-11-30'>Test Bank</c:NameOfReportingInstitution>"
                + "<c:NameOfSignatory contextRef='asof_2026-11-30'>A Signer</c:NameOfSignatory>"
                + "<c:AggregateLimitSanctionedForFundedExposure contextRef='asof_2026-11-30_B1' unitRef='INR' decimals='0'>2500000</c:AggregateLimitSanctionedForFundedExposure></x:xbrl>");

            string name = new ClsCustomRendering().CRILCRendering(1011, path);

            Assert.Equal("Bank_Render.xlsx", name);
            using (XLWorkbook book = new XLWorkbook("Repository/Render/1011/" + name))
            {
                Assert.Equal("CRILC", book.Worksheet("General Information").Cell("B4").GetString());
                Assert.Equal("Test Bank", book.Worksheet("General Information").Cell("B6").GetString());
                Assert.Equal("A Signer", book.Worksheet("Authorised Signatory").Cell("B4").GetString());
                IXLWorksheet sec1 = book.Worksheet("Sec-1 Exp_LargeBorr");
                Assert.Equal(new[] { "1", "Custom", "Custom", "GroupB", "GroupA", "Indust", "Indust" }, new[] { "A", "B", "C", "F", "G", "H", "I" }.Select(c => sec1.Cell(c + "20").GetString()));
                Assert.Equal(25, sec1.Cell("AG20").GetDouble());
            }
        }

        // A return with no template: the open fails, and the clean-up (ExcelKiller through the
        // user32 stand-in) lets that failure through.
        [Fact]
        public void CRILCRendering_WithoutTemplateThrowsTheOpenError()
        {
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            Assert.ThrowsAny<IOException>(() => new ClsCustomRendering().CRILCRendering(4242, "None_Instance.xml"));
        }
    }
}
