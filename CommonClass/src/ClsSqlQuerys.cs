using System.Data;
using WebiDEAL.Models;

namespace CommonClass
{
    /// <summary>
    /// Runs queries against a provider of the XML database, by its DatabaseType and connection
    /// string. An unknown provider id throws InvalidOperationException from the lookup.
    /// </summary>
    public class ClsSqlQuerys
    {
        public DataSet FunPubStaReturnDataSet(int ProviderId, string Query)
        {
            return FunPriFill(ProviderId, Query, false);
        }

        /// <summary>
        /// The table_name and column_name rows of the provider's own database, in column order.
        /// </summary>
        public DataTable FunPubReturnDataSetTableDetails(int ProviderId)
        {
            return FunPriFill(ProviderId, "SELECT table_name AS table_name, column_name AS column_name FROM information_schema.columns WHERE table_schema = @TableSchema ORDER BY table_name, ordinal_position", true).Tables[0];
        }

        private DataSet FunPriFill(int ProviderId, string Query, bool IsTableDetails)
        {
            ClsProviderModel ObjProvider = new ClsProviderModel().FunPubSelectProviders(ProviderId.ToString());
            DataSet ds = new DataSet();
            using (IDbConnection dbConn = ClsDataFactory.CreateConnection(ObjProvider.PropPubStrConnectionString, ObjProvider.PropPubEnDatabaseType))
            {
                IDbCommand dbCmd = ClsDataFactory.CreateCommand(ObjProvider.PropPubEnDatabaseType);
                dbCmd.Connection = dbConn;
                dbCmd.CommandText = Query;
                if (IsTableDetails)
                {
                    // The connection string's database, read before the connection opens.
                    IDbDataParameter Param = dbCmd.CreateParameter();
                    Param.ParameterName = "@TableSchema";
                    Param.Value = dbConn.Database;
                    dbCmd.Parameters.Add(Param);
                }
                // Fill opens and closes the connection itself.
                ClsDataFactory.CreateAdapter(dbCmd, ObjProvider.PropPubEnDatabaseType).Fill(ds);
            }
            return ds;
        }
    }
}
