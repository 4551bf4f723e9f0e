/*
 * Creates ADO.NET connection, command and data-adapter objects for the provider picked by a
 * DatabaseType value, so callers can work through IDbConnection, IDbCommand and DbDataAdapter.
 * Access and Excel share the OleDb classes. Any value not listed falls back to SQL Server in all
 * three methods. CreateAdapter casts its command to the chosen provider's concrete type, so the
 * command should come from CreateCommand with the same DatabaseType.
 */
using System.Data;
using System.Data.Common;

namespace CommonClass
{
    internal class ClsDataFactory
    {
        /// <summary>
        /// The private constructor blocks instances, so the class is used only through its static
        /// factory methods.
        /// </summary>
        private ClsDataFactory()
        { }

        /// <summary>
        /// The connection is returned unopened, so opening and disposing it are left to the caller.
        /// </summary>
        public static IDbConnection CreateConnection(string ConnectionString, DatabaseType dbtype)
        {
            IDbConnection dbConn = null;
            switch (dbtype)
            {
                case DatabaseType.Access:
                // Both file types go through OleDb, so the connection string alone decides which
                // format is opened.
                case DatabaseType.Excel:
                    dbConn = new System.Data.OleDb.OleDbConnection(ConnectionString);
                    break;
                case DatabaseType.SQLServer:
                    dbConn = new System.Data.SqlClient.SqlConnection(ConnectionString);
                    break;
                case DatabaseType.Oracle:
                    dbConn = new System.Data.OracleClient.OracleConnection(ConnectionString);
                    break;
                case DatabaseType.MySql:
                    dbConn = new MySql.Data.MySqlClient.MySqlConnection(ConnectionString);
                    break;
                default:
                    dbConn = new System.Data.SqlClient.SqlConnection(ConnectionString);
                    break;
            }
            return dbConn;
        }
        public static IDbCommand CreateCommand(DatabaseType dbtype)
        {
            IDbCommand dbCmd = null;
            switch (dbtype)
            {
                case DatabaseType.Access:
                case DatabaseType.Excel:
                    dbCmd = new System.Data.OleDb.OleDbCommand();
                    break;
                case DatabaseType.SQLServer:
                    dbCmd = new System.Data.SqlClient.SqlCommand();
                    break;
                case DatabaseType.Oracle:
                    dbCmd = new System.Data.OracleClient.OracleCommand();
                    break;
                case DatabaseType.MySql:
                    dbCmd = new MySql.Data.MySqlClient.MySqlCommand();
                    break;
                default:
                    dbCmd = new System.Data.SqlClient.SqlCommand();
                    break;
            }
            return dbCmd;
        }
        /// <summary>
        /// A command of the wrong type makes the cast throw InvalidCastException, for example an
        /// OleDbCommand passed with DatabaseType.SQLServer.
        /// </summary>
        public static DbDataAdapter CreateAdapter(IDbCommand cmdObj, DatabaseType dbtype)
        {
            DbDataAdapter da = null;
            switch (dbtype)
            {
                case DatabaseType.Access:
                case DatabaseType.Excel:
                    da = new System.Data.OleDb.OleDbDataAdapter((System.Data.OleDb.OleDbCommand)cmdObj);
                    break;
                case DatabaseType.SQLServer:
                    da = new System.Data.SqlClient.SqlDataAdapter((System.Data.SqlClient.SqlCommand)cmdObj);
                    break;
                case DatabaseType.Oracle:
                    da = new System.Data.OracleClient.OracleDataAdapter((System.Data.OracleClient.OracleCommand)cmdObj);
                    break;
                case DatabaseType.MySql:
                    da = new MySql.Data.MySqlClient.MySqlDataAdapter((MySql.Data.MySqlClient.MySqlCommand)cmdObj);
                    break;
                // Unlisted values build a SqlDataAdapter, so in that case the command must be a
                // SqlCommand.
                default:
                    da = new System.Data.SqlClient.SqlDataAdapter((System.Data.SqlClient.SqlCommand)cmdObj);
                    break;
            }
            return da;
        }
    }
}
