using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;
using MySql.Data.MySqlClient;
using WebiDEAL.Models;
using Xunit;

namespace CommonClass.Tests
{
    public class XmlDataBaseTests
    {
        public XmlDataBaseTests()
        {
            // RepositoryPath is relative to the output folder, which holds the copy of the XML database.
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
        }

        [Fact]
        public void ReturnIsReadWithItsTemplates()
        {
            ClsReturn ObjReturn = new ClsReturn().FunPubSelect(1009);
            Assert.Equal("GALVOVEL", ObjReturn.PropPubStrName);
            Assert.Equal("GALVOVEL.xsd", ObjReturn.PropPubStrHref);
            Assert.Equal(new[] { 1, 2, 3 }, ObjReturn.PropPubLstPreLnkBase.Select(d => d.PropPubIntId));
            Assert.Equal(new[] { 1009, 1011 }, new ClsReturn().FunPubSelectAll().Select(d => d.PropPubIntId));
        }

        [Fact]
        public void InstanceLogRowIsUpdatedAndReadBack()
        {
            // Whole seconds, as the main window keeps DTC; rows of earlier runs go with FunPubDeleteRecord.
            DateTime DTC = DateTime.Today.AddSeconds((int)DateTime.Now.TimeOfDay.TotalSeconds), Older = DTC.AddDays(-1);
            new ClsInstanceLog { FormId = 1011, ReportingDate = new DateTime(2026, 11, 30), DTC = Older, UserId = "admin" }.Insert();
            new ClsInstanceLog { FormId = 1011, ReportingDate = new DateTime(2026, 11, 30, 9, 15, 0), DTC = DTC, UserId = "admin", PropPubBoolIsExtract = true }.Insert();
            ClsInstanceLog ObjLog = new ClsInstanceLog();
            ObjLog.FunPubUpdateStatus(4, 1011, DTC, null);
            ObjLog.FunPubUpdateInstanceFile("I.xml", 1011, DTC, 6);
            ObjLog.FunPubUpdateRenderedExcel("R.xlsx", 1011, DTC, 8);
            ObjLog.FunPubUpdateStatus(11, 1011, DTC, "done");
            // The other run of the same reporting day goes, this one stays.
            ObjLog.FunPubDeleteRecord("1011", new DateTime(2026, 11, 30), DTC);

            ClsInstanceLog ObjRead = ObjLog.Select(1011, DTC, "admin");
            Assert.Equal(11, ObjRead.Status);
            Assert.Equal("done", ObjRead.Comment);
            Assert.True(ObjRead.PropPubBoolIsExtract);
            XElement Row = XDocument.Load("Repository/XmlDataBase/InstanceLog.xml").Root.Elements("Row").Single(d => (DateTime)d.Attribute("DTC") == DTC);
            Assert.Equal("I.xml", (string)Row.Attribute("InstanceFile"));
            Assert.Equal("R.xlsx", (string)Row.Attribute("RenderedExcel"));
            Assert.Throws<InvalidOperationException>(() => ObjLog.Select(1011, Older, "admin"));
        }

        [Fact]
        public void StagingTableHasTheTemplatesAttributesByPosition()
        {
            File.WriteAllText("Repository/XmlDataBase/1011/Staging.xml", "<Document><Row Code=\"5001\" Value=\"B\" PreLnkBaseId=\"1\"/>" +
                "<Row PAN=\"P1\" Amount=\"5\" PreLnkBaseId=\"3\"/><Row PAN=\"P2\" Amount=\"7\" PreLnkBaseId=\"3\"/></Document>");
            DataTable DtStaging = new ClsStaging().FunPubSelectStagClmnByPreLnkBaseId(1011, 3);
            Assert.Equal(new[] { "PAN", "Amount" }, DtStaging.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            Assert.Equal("7", DtStaging.Rows[1][1]);
            Assert.Equal("B", new ClsStaging().FunPubSelectByPreLnkBaseId(1011, 1).Single(d => d.PropPubStrCode == "5001").PropPubStrValue);
        }

        [Fact]
        public void QueryRunsOnProvider1016()
        {
            DataSet ds = new ClsSqlQuerys().FunPubStaReturnDataSet(1016, "SELECT DATABASE() AS Db, 2 + 3 AS Total");
            Assert.Equal("lorririo", ds.Tables[0].Rows[0]["Db"]);
            Assert.Equal(5L, Convert.ToInt64(ds.Tables[0].Rows[0]["Total"]));
        }

        [Fact]
        public void FunAllTListsEachTableWithItsColumns()
        {
            string StrConn = new ClsProviderModel().FunPubSelectProviders("1016").PropPubStrConnectionString;
            MySqlHelper.ExecuteNonQuery(StrConn, "DROP TABLE IF EXISTS cc_test_t; CREATE TABLE cc_test_t (b INT, a VARCHAR(5));");
            try
            {
                var LstTables = new ClsCollapsibleList().FunAllT("1016");
                Assert.Equal(new[] { "b", "a" }, LstTables.Single(t => t.Id == "cc_test_t").LstT.Select(c => c.Id));
                Assert.All(LstTables, t => Assert.NotEmpty(t.LstT));
            }
            finally
            {
                MySqlHelper.ExecuteNonQuery(StrConn, "DROP TABLE cc_test_t;");
            }
        }

        [Fact]
        public void UnknownProviderIdFails()
        {
            Assert.Throws<InvalidOperationException>(() => new ClsSqlQuerys().FunPubStaReturnDataSet(4242, "SELECT 1"));
            Assert.Throws<InvalidOperationException>(() => new ClsCollapsibleList().FunAllT("4242"));
        }

        [Fact]
        public void DecryptReadsWhatAesWroteUnderThePassPhrase()
        {
            byte[] ArrSalt = new byte[16], ArrIV = new byte[16];
            new Random(1).NextBytes(ArrSalt);
            byte[] ArrPlain = Encoding.UTF8.GetBytes("31-12-2027|00AABBCCDDEE");
            using (Aes ObjAes = Aes.Create())
            {
                byte[] ArrCipher = ObjAes.CreateEncryptor(new Rfc2898DeriveBytes("pass", ArrSalt, 1000).GetBytes(32), ArrIV).TransformFinalBlock(ArrPlain, 0, ArrPlain.Length);
                string StrText = Convert.ToBase64String(ArrSalt.Concat(ArrIV).Concat(ArrCipher).ToArray());
                Assert.Equal("31-12-2027|00AABBCCDDEE", EncryptDecrypt.Decrypt(StrText, "pass"));
                Assert.ThrowsAny<CryptographicException>(() => EncryptDecrypt.Decrypt(StrText, "wrong"));
            }
        }
    }
}
