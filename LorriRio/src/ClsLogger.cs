/*
 * Writes an error record to a MySQL log table, using the connection string from the MySqlConnStr
 * setting and the logged-in user's id. A failure while logging is reported with a message box and
 * is never rethrown to the caller.
 */
using System;
using MySql;

using MySql.Data.MySqlClient;
using System.Configuration;
using System.Windows.Forms;
namespace LorriRio
{
    class ClsLogger
    {
        /// <summary>
        /// Read once when the logger is constructed, then reused for every log call made on that
        /// instance.
        /// </summary>
        string connectionString = ConfigurationManager.AppSettings["MySqlConnStr"];
        public void fnLogErrorInDB(string strErrorMessage, string strFunctionName, Exception ex)
        {

            try
            {
                using (MySqlConnection connection = new MySqlConnection(connectionString))
                {
                    connection.Open();
                    using (MySqlCommand command = new MySqlCommand("INSERT INTO TBLLOG (USER,DATE_TIME,ERROR_MESSAGE,FUNCTION_NAME,FUNCTION_DESCRIPTION) VALUES(@USER,@DATE_TIME,@ERROR_MESSAGE,@FUNCTION_NAME,@FUNCTION_DESCRIPTION)", connection))
                    {
                        command.Parameters.AddWithValue("@USER", FrmLogin.UserId);
                        command.Parameters.AddWithValue("@DATE_TIME", DateTime.Now);

                        command.Parameters.AddWithValue("@ERROR_MESSAGE", strErrorMessage);
                        command.Parameters.AddWithValue("@FUNCTION_NAME", strFunctionName);
                        // Stores the stack trace, followed by " | " and the inner exception text
                        // when there is one. An exception that was never thrown has a null
                        // StackTrace, and that case ends in the generic catch below.
                        command.Parameters.AddWithValue("@FUNCTION_DESCRIPTION", ex.StackTrace.ToString() + (ex.InnerException != null ? " | " + ex.InnerException.ToString() : string.Empty));
                        command.ExecuteNonQuery();
                    }
                }
            }
            catch (MySqlException ex1)
            {
                MessageBox.Show("Could not Connect to MySql Server", "Error in Connection", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception e)
            {

                MessageBox.Show("Error Occured Please Check Error Log");
            }
        }

    }
}
