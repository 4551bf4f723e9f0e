/*
 * Tests the RBIXMLMasters classes against their real outputs: database tables, files under
 * RepositoryPath and TBLLOG entries. Scalar runs one parameterised statement on a new connection
 * per call. Rows turns a master table into one sorted Code;Name string, so a whole table is
 * compared in a single assertion. The class fixture's constructor runs once before the tests and
 * Dispose once after them, so every test that downloads masters sees the same canned replies.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml.Linq;
using MySql.Data.MySqlClient;
using Xunit;

namespace RBIXMLMasters.Tests
{
    // RBIXMLMasters against the real MariaDB and the stand-in master service, which the fixture starts
    // on RestAPIBaseURL's port with a data folder made here; files go to TestRepository in the output folder.
    public class MastersTests : IClassFixture<MastersTests.MasterService>
    {
        /// <summary>
        /// Read once from the test config, this is the folder where the library writes and reads
        /// its files.
        /// </summary>
        static readonly string Repo = ConfigurationManager.AppSettings["RepositoryPath"];

        public class MasterService : IDisposable
        {
            readonly Process server;

            public MasterService()
            {
                Directory.CreateDirectory(Repo);
                Directory.CreateDirectory("ServiceData");
                // Lead banks are Code~Name pairs separated by ||, three in all.
                File.WriteAllText("ServiceData/getLeadBankDetails.txt", "LB1~FIRST BANK||LB2~SECOND BANK||LB3~THIRD BANK");
                // An empty reply for the external master drives the no-data test.
                File.WriteAllText("ServiceData/getExternalMaster.txt", "");
                string port = new Uri(ConfigurationManager.AppSettings["RestAPIBaseURL"]).Port.ToString();
                // The port and the data folder are passed as arguments. Standard input is
                // redirected so Dispose can close it.
                server = Process.Start(new ProcessStartInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MasterService.exe"), port + " ServiceData") { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true });
                // Blocks until the service writes its first line, before any test runs.
                server.StandardOutput.ReadLine();
            }

            public void Dispose()
            {
                // The service is stopped by closing its standard input. WaitForExit then blocks
                // until the process has ended.
                server.StandardInput.Close();
                server.WaitForExit();
            }
        }

        static object Scalar(string sql, params object[] values)
        {
            using (MySqlConnection cn = new MySqlConnection(ConfigurationManager.AppSettings["MySqlConnStr"]))
            {
                cn.Open();
                MySqlCommand cmd = new MySqlCommand(sql, cn);
                // Values bind positionally to @p0, @p1 and so on, in the order given.
                for (int i = 0; i < values.Length; i++)
                    cmd.Parameters.AddWithValue("@p" + i, values[i]);
                // ExecuteScalar returns the first column of the first row. COUNT(*) comes back as
                // a long, hence the cast in the log test.
                return cmd.ExecuteScalar();
            }
        }

        static string Rows(string table)
        {
            // Gives Code;Name pairs ordered by Code and joined with |, such as G1;FIRST
            // GROUP|G2;SECOND GROUP. The table name is concatenated, so only fixed names are
            // passed.
            return (string)Scalar("SELECT GROUP_CONCAT(CONCAT(Code, ';', Name) ORDER BY Code SEPARATOR '|') FROM " + table);
        }

        [Fact]
        public void UploadMastersReplacesTheTableRows()
        {
            // The OLD row is seeded first, so its absence afterward shows the table was replaced
            // rather than appended to.
            Scalar("INSERT IGNORE INTO groupmaster VALUES (@p0, @p1)", "OLD", "OLD GROUP");
            // Two lines of Code;Name, the same shape Rows reads back.
            File.WriteAllText(Path.Combine(Repo, "Upload.txt"), "G1;FIRST GROUP" + Environment.NewLine + "G2;SECOND GROUP");
            new DataLayer().UploadMasters(Repo + "\\Upload.txt", "groupmaster");
            Assert.Equal("G1;FIRST GROUP|G2;SECOND GROUP", Rows("groupmaster"));
            // A missing upload file must throw.
            Assert.ThrowsAny<Exception>(() => new DataLayer().UploadMasters(Repo + "\\Missing.txt", "groupmaster"));
        }

        [Fact]
        public void GetLeadBankMastersFillsTheTableAndWritesTheFile()
        {
            new MasterDetails().GetLeadBankMasters();
            // The three ~-separated pairs from the service become three rows.
            Assert.Equal("LB1;FIRST BANK|LB2;SECOND BANK|LB3;THIRD BANK", Rows("leadbankmaster"));
            // The same three entries are written to LeadBankMaster.txt, one per line.
            Assert.Equal(3, File.ReadAllLines(Path.Combine(Repo, "LeadBankMaster.txt")).Length);
        }

        [Fact]
        public void NoDataFoundIsLoggedAndThrown()
        {
            string sql = "SELECT COUNT(*) FROM TBLLOG WHERE ERROR_MESSAGE = @p0 AND FUNCTION_NAME = @p1";
            object[] log = { "Error: No Data Found", "MasterDetails - GetExternalRatingMasters" };
            // TBLLOG keeps entries from earlier runs, so the count is taken before the call and
            // compared after it.
            long before = (long)Scalar(sql, log);
            Exception ex = Assert.Throws<Exception>(() => new MasterDetails().GetExternalRatingMasters());
            Assert.Equal("Error: No Data Found", ex.Message);
            // Exactly one log row was added with the same message and function name as the thrown
            // exception.
            Assert.Equal(before + 1, (long)Scalar(sql, log));
        }

        [Fact]
        public void AddRemoveXMLElementsReplacesTheNodeRows()
        {
            string path = Path.Combine(Repo, "Masters.xml");
            // Two master nodes, so the test can show that one is replaced while the other is kept.
            File.WriteAllText(path, "<Masters><GroupMaster><Row Code='OLD' Name='OLD GROUP'/></GroupMaster><ExternalRating><Row Rating='AAA'/></ExternalRating></Masters>");
            AddRemoveXMLElements xml = new AddRemoveXMLElements();
            // The enum value is passed as an int. Removing the GroupMaster rows must leave
            // ExternalRating alone.
            xml.RemoveElements((int)AddRemoveXMLElements.MasterNodes.GroupMaster);
            xml.AddElements(new List<CommonAttributes> { new CommonAttributes { Code = "G1", Name = "FIRST" }, new CommonAttributes { Code = "G2", Name = "SECOND" } }, (int)AddRemoveXMLElements.MasterNodes.GroupMaster);
            XElement root = XDocument.Load(path).Root;
            Assert.Equal("G1 G2", string.Join(" ", root.Element("GroupMaster").Elements("Row").Select(r => (string)r.Attribute("Code"))));
            Assert.Single(root.Element("ExternalRating").Elements("Row"));
            // AddElements of another master, with no RemoveElements of its own, goes under that master's node.
            xml.AddElements(new List<CommonAttributes> { new CommonAttributes { Rating = "BBB" } }, (int)AddRemoveXMLElements.MasterNodes.ExternalRating);
            root = XDocument.Load(path).Root;
            Assert.Equal("AAA BBB", string.Join(" ", root.Element("ExternalRating").Elements("Row").Select(r => (string)r.Attribute("Rating"))));
            // The earlier GroupMaster rows are unaffected by the ExternalRating addition.
            Assert.Equal(2, root.Element("GroupMaster").Elements("Row").Count());
        }

        [Fact]
        public void GetWebServiceInstanceTakesTheProxyOfProxyXml()
        {
            // Proxy.xml turns the proxy on, with a server, port, credentials and domain.
            File.WriteAllText(Path.Combine(Repo, "Proxy.xml"), "<Proxy><ProxySettings Server='proxy.bank.local' Port='3128' Username='user1' Password='secret' Domain='BANK' useproxy='true'/></Proxy>");
            WebProxy proxy = (WebProxy)MasterDetails.GetWebServiceInstance().Proxy;
            NetworkCredential credential = (NetworkCredential)proxy.Credentials;
            // Uri formatting adds the trailing slash to the proxy address.
            Assert.Equal("http://proxy.bank.local:3128/ user1 secret BANK", proxy.Address + " " + credential.UserName + " " + credential.Password + " " + credential.Domain);

            // A password with a quote and an ampersand is saved and read back as typed.
            Type settings = typeof(DataLayer).Assembly.GetType("RBIXMLMasters.ProxySettings");
            // ProxySettings is reached by reflection through its static methods, and the loaded
            // settings object is edited and saved back.
            object saved = settings.GetMethod("GetProxySettings").Invoke(null, null);
            settings.GetProperty("Password").SetValue(saved, "p'w&d");
            settings.GetMethod("SaveProxy").Invoke(null, new[] { saved });
            // The password is read back through GetWebServiceInstance, the same path a service
            // call takes.
            Assert.Equal("p'w&d", ((NetworkCredential)MasterDetails.GetWebServiceInstance().Proxy.Credentials).Password);
        }
    }
}
