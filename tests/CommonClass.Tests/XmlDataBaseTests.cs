/*
 * Runs the XML-database models against the copy of the repository in the output folder and against
 * a live MySQL database reached through provider 1016. The tests check four things: staging rows
 * are read per PreLnkBaseId, a query returns the database name and a computed value, FunAllT lists
 * a new table's columns in declared order, and an unknown provider id throws
 * InvalidOperationException.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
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
        public void StagingTableHasTheTemplatesAttributesByPosition()
        {
            // Overwrites the Staging.xml of return 1011 in the output copy, so the test sees only
            // these three rows: one with PreLnkBaseId 1 and two with 3.
            File.WriteAllText("Repository/XmlDataBase/1011/Staging.xml", "<Document><Row Code=\"5001\" Value=\"B\" PreLnkBaseId=\"1\"/>" +
                "<Row PAN=\"P1\" Amount=\"5\" PreLnkBaseId=\"3\"/><Row PAN=\"P2\" Amount=\"7\" PreLnkBaseId=\"3\"/></Document>");
            DataTable DtStaging = new ClsStaging().FunPubSelectStagClmnByPreLnkBaseId(1011, 3);
            Assert.Equal(new[] { "PAN", "Amount" }, DtStaging.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            // Row 1, column 1 is the second row's Amount, held as the string "7" rather than a
            // number.
            Assert.Equal("7", DtStaging.Rows[1][1]);
            Assert.Equal("B", new ClsStaging().FunPubSelectByPreLnkBaseId(1011, 1).Single(d => d.PropPubStrCode == "5001").PropPubStrValue);
        }

        [Fact]
        public void QueryRunsOnProvider1016()
        {
            DataSet ds = new ClsSqlQuerys().FunPubStaReturnDataSet(1016, "SELECT DATABASE() AS Db, 2 + 3 AS Total");
            Assert.Equal("lorririo", ds.Tables[0].Rows[0]["Db"]);
            // Convert.ToInt64 accepts whichever integer type the provider returns for 2 + 3.
            Assert.Equal(5L, Convert.ToInt64(ds.Tables[0].Rows[0]["Total"]));
        }

        [Fact]
        public void FunAllTListsEachTableWithItsColumns()
        {
            string StrConn = new ClsProviderModel().FunPubSelectProviders("1016").PropPubStrConnectionString;
            // The table is recreated each run and dropped in finally, so a failed assertion leaves
            // no test table behind.
            MySqlHelper.ExecuteNonQuery(StrConn, "DROP TABLE IF EXISTS cc_test_t; CREATE TABLE cc_test_t (b INT, a VARCHAR(5));");
            try
            {
                var LstTables = new ClsCollapsibleList().FunAllT("1016");
                // Columns b then a check declaration order rather than alphabetical order.
                Assert.Equal(new[] { "b", "a" }, LstTables.Single(t => t.Id == "cc_test_t").LstT.Select(c => c.Id));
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
    }
}
