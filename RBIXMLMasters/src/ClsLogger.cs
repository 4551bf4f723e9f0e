/*
 * Records one failure as a row in the TBLLOG MySQL table, so callers across the program can log an
 * error and then rethrow it. Every failure while logging is swallowed, so a call to fnLogErrorInDB
 * never raises an error of its own.
 */
using System;
using System.CodeDom.Compiler;
using System.Configuration;
using System.Diagnostics;
using MySql.Data.MySqlClient;

namespace RBIXMLMasters
{
    class ClsLogger
    {
        /// <summary>
        /// The connection string is read when the logger is created, and each call opens and
        /// disposes its own connection.
        /// </summary>
        private string connectionString = ConfigurationManager.AppSettings["MySqlConnStr"];

        public void fnLogErrorInDB(string strErrorMessage, string strFunctionName, Exception ex)
        {
            try
            {
                using (var dbConn = new MySqlConnection(connectionString))
                {
                    dbConn.Open();

                    // Values are passed as parameters, so message text with quotes cannot break
                    // the SQL.
                    using (var dbCmd = new MySqlCommand("INSERT INTO TBLLOG (USER,DATE_TIME,ERROR_MESSAGE,FUNCTION_NAME,FUNCTION_DESCRIPTION) VALUES(@USER,@DATE_TIME,@ERROR_MESSAGE,@FUNCTION_NAME,@FUNCTION_DESCRIPTION)", dbConn))
                    {
                        // The user is always stored as 0.
                        dbCmd.Parameters.AddWithValue("@USER", 0);
                        dbCmd.Parameters.AddWithValue("@DATE_TIME", System.DateTime.Now);
                        dbCmd.Parameters.AddWithValue("@ERROR_MESSAGE", strErrorMessage);
                        dbCmd.Parameters.AddWithValue("@FUNCTION_NAME", strFunctionName);
                        // The exception's stack trace is stored as the function description, so ex
                        // must be the exception being reported.
                        dbCmd.Parameters.AddWithValue("@FUNCTION_DESCRIPTION", ex.StackTrace.ToString());
                        dbCmd.ExecuteNonQuery();
                    }
                }

            }
            catch (MySqlException)
            {
            }
            catch (Exception)
            {
            }
        }
    }
}
