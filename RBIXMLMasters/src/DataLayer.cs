/*
 * Replaces the whole contents of a MySQL master table with the rows of a semicolon-separated text
 * file. UploadMasters first empties the table through DeleteMasters, then opens a separate
 * connection and bulk-loads the file with MySqlBulkLoader. Both steps log failures through
 * ClsLogger and rethrow them. Because the delete and the load run on separate connections, a load
 * that fails after the delete leaves the table empty.
 */
using System;
using System.Configuration;
using System.Data;
using System.Linq;
using MySql.Data.MySqlClient;

namespace RBIXMLMasters
{
    /// <summary>
    /// This layer is used for database operations using MySQlBulkLoader
    /// </summary>
    public class DataLayer
    {
        /// <summary>
        /// These are kept as fields so that the finally block can close them, which means two
        /// uploads on the same instance at once would share them.
        /// </summary>
        string dbConStr;
        MySqlConnection dbCon = null;
        MySqlBulkLoader bulkCopy = null;

        /// <summary>
        /// This method is used to upload masters to masters table in database.
        /// </summary>
        /// <param name="fileName">string</param>
        /// <param name="tableName">string</param>
        public void UploadMasters(string fileName, string tableName)
        {
            try
            {
                //Delete the records from table if exist because the RBI put all records again instead of addition/deletion.                
                DeleteMasters(tableName);

                dbConStr = ConfigurationManager.AppSettings["MySqlConnStr"].Trim();
                dbCon = new MySqlConnection(dbConStr);
                dbCon.Open();
                bulkCopy = new MySqlBulkLoader(dbCon);

                bulkCopy.TableName = tableName;
                // The field separator matches the Code;Name lines written by MasterDetails, and
                // the line terminator matches the Environment.NewLine joins used there.
                bulkCopy.FieldTerminator = ";";
                bulkCopy.LineTerminator = Environment.NewLine;
                // With Local set, the client reads the file and sends it to the server, so the
                // path must exist on this machine.
                bulkCopy.Local = true;
                // Backslashes are turned into forward slashes, so C:\Repo\PANMaster.txt becomes
                // C:/Repo/PANMaster.txt; inside the SQL the loader builds, a backslash would act
                // as an escape character.
                bulkCopy.FileName = fileName.Replace("\\", "/");
                // The files have no header, so every line is loaded as a record.
                bulkCopy.NumberOfLinesToSkip = 0;
                // The timeout is in seconds, which gives two hours.
                bulkCopy.Timeout = 7200; //to ensure that operation will be successful for large data
                // An incoming row whose key matches an existing row replaces that row instead of
                // failing the load.
                bulkCopy.ConflictOption = MySqlBulkLoaderConflictOption.Replace;
                bulkCopy.Load();

            }
            catch (Exception ex)
            {
                ClsLogger objLogger = new ClsLogger();
                objLogger.fnLogErrorInDB(ex.Message.ToString(), "DataLayer - UploadMasters", ex);
                throw;
            }
            finally
            {
                // This runs whether the load succeeds or throws, so the connection is always
                // released.
                if (dbCon != null)
                {
                    dbCon.Close();
                    dbCon.Dispose();
                }
                if (bulkCopy != null)
                {
                    bulkCopy = null;
                }
            }
        }

        private void DeleteMasters(string tableName)
        {
            MySqlConnection cn = null;
            MySqlCommand cmd = null;

            try
            {
                // Backticks inside the name are doubled for the quoted identifier, so a`b becomes
                // `a``b`; there is no WHERE clause, so every row is deleted.
                string _query = "Delete From `" + tableName.Replace("`", "``") + "`;";
                cn = new MySqlConnection(ConfigurationManager.AppSettings["MySqlConnStr"]);

                cmd = new MySqlCommand(_query, cn);
                cn.Open();
                cmd.ExecuteNonQuery();
                cn.Close();

            }
            catch (Exception ex)
            {
                ClsLogger objLogger = new ClsLogger();
                objLogger.fnLogErrorInDB(ex.Message.ToString(), "DataLayer - DeleteMasters", ex);
                throw;
            }
            finally
            {
                if (cmd != null)
                {
                    cmd.Dispose();
                }
                if (cn != null)
                {
                    // Closing again after the Close in the try block is harmless, and it also
                    // covers the path where ExecuteNonQuery threw.
                    cn.Close();
                    cn.Dispose();
                }
            }
        }
    }
}
