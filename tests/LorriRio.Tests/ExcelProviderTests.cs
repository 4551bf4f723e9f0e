using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using ClosedXML.Excel;
using CommonClass;
using Xunit;

namespace LorriRio.Tests
{
    public class ExcelProviderTests
    {
        // Job 15 with a workbook provider: a statement of ExcelToSqlServer's form goes through the
        // OLE DB stand-in (HDR=NO: columns F1..Fn of the range, aliased; rows end where the sheet's do).
        [Fact]
        public void FunPubStaReturnDataSet_ReadsTheRangeWithAliasedColumns()
        {
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            string book = Path.GetFullPath("Provider9012.xlsx");
            using (XLWorkbook wb = new XLWorkbook())
            {
                IXLWorksheet ws = wb.AddWorksheet("H201206");
                ws.Cell("A1").Value = "Heading";
                for (int r = 2; r <= 3; r++)
                    for (int c = 1; c <= 9; c++)
                        ws.Cell(r, c).Value = "v" + r + c;
                wb.SaveAs(book);
            }
            XDocument providers = XDocument.Load("Repository/XmlDataBase/Provider.xml");
            providers.Root.Elements("Row").Where(x => (string)x.Attribute("Id") == "9012").Remove();
            providers.Root.Add(new XElement("Row", new XAttribute("Id", "9012"), new XAttribute("DatabaseType", "Excel"),
                new XAttribute("ConnectionString", "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + book + ";Extended Properties='Excel 12.0 Xml;HDR=NO;IMEX=1'")));
            providers.Save("Repository/XmlDataBase/Provider.xml");

            DataTable dt = new ClsSqlQuerys().FunPubStaReturnDataSet(9012, "SELECT F9 as Code,F1 as Scheme\t,F2 as AccountType from [H201206$A2:N5000]").Tables[0];

            Assert.Equal(new[] { "Code", "Scheme", "AccountType" }, dt.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            Assert.Equal(new[] { "v29|v21|v22", "v39|v31|v32" }, dt.Rows.Cast<DataRow>().Select(r => string.Join("|", r.ItemArray)));
        }
    }
}
