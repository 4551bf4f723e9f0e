/*
 * Moves spreadsheet data into a MySQL database and runs the database steps around it: it clears
 * tables, records a reporting date and quarter status, calls validation procedures, reads back
 * result and lookup tables, and passes edited records to update procedures. Each database method
 * reads the MySqlConnStr setting, opens its own connection, runs one command or batch, and closes
 * it. No connection or transaction is shared between calls, so the order of steps is up to the
 * caller. The two dump methods read a sheet range through the ACE OLEDB provider, write it to a
 * delimited text file under RepositoryPath, and bulk-load that file into a named table. A few
 * helpers set DateTimePicker formats, flip IsActive flags in a per-form XML query file, and test
 * whether a file can be opened exclusively.
 */
using System;
using System.IO;
using System.Data;
using System.Data.OleDb;
using MySql.Data.MySqlClient;
using System.Configuration;
using System.Windows.Forms;
using System.Linq;
using System.Xml.Linq;
using System.Text;

namespace LorriRio
{
    /// <summary>
    /// Keeps no connection or reader between calls; the two properties are its only state. Set both
    /// properties before calling the methods that read them, because nothing here checks that they
    /// are set.
    /// </summary>
    class ClsExtractData
    {
        #region Properties
        public string PropPubstrReportingDate { get; set; }
        /// <summary>
        /// Full path of the workbook. It is placed into the OLEDB connection string as Data Source,
        /// so neither dump method can open the sheet until it is set.
        /// </summary>
        public string PropPubstrInputFilePath { get; set; }
        #endregion

        #region SaveData
        /// <summary>
        /// Calls the stored procedure Sp_DeleteAllData with no arguments over a fresh connection.
        /// CommandTimeout is in seconds, so 6000 lets the call run for up to 100 minutes before the
        /// client gives up.
        /// </summary>
        public void Fn_DeleteALLData()
        {
            try
            {
                // Read again from the MySqlConnStr appSettings key on every call; no method in
                // this class caches the connection string.
                string sMySqlCon = ConfigurationManager.AppSettings["MySqlConnStr"];
                MySqlConnection objMySqlConn = new MySqlConnection(sMySqlCon);
                objMySqlConn.Open();
                // The command stays CommandType.Text, so the procedure is invoked with an explicit
                // CALL statement. The methods further down that take parameters use
                // CommandType.StoredProcedure instead.
                MySqlCommand objMySqlCmd = new MySqlCommand("call Sp_DeleteAllData();", objMySqlConn);
                objMySqlCmd.CommandTimeout = 6000;
                objMySqlCmd.ExecuteNonQuery();
                objMySqlCmd.Dispose();
                objMySqlConn.Close();
                objMySqlConn.Dispose();
            }
            catch (Exception ex)
            {
                // Rethrows to the caller. No method in this class handles or records a database
                // error itself, so the caller decides what happens after a failure.
                throw ex;
            }
        }

        /// <summary>
        /// Removes every row of VERIFY_PAN with an unfiltered DELETE. The affected-row count from
        /// ExecuteNonQuery is not kept.
        /// </summary>
        public void fn_DeleteVerifyPanTableData()
        {
            try
            {
                string sMySqlCon = ConfigurationManager.AppSettings["MySqlConnStr"];
                MySqlConnection objMySqlConn = new MySqlConnection(sMySqlCon);
                objMySqlConn.Open();
                MySqlCommand objMySqlCmd = new MySqlCommand("DELETE FROM VERIFY_PAN", objMySqlConn);
                objMySqlCmd.CommandTimeout = 6000;
                objMySqlCmd.ExecuteNonQuery();
                objMySqlCmd.Dispose();
                objMySqlConn.Close();
                objMySqlConn.Dispose();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Sends exactly the same CALL Sp_DeleteAllData() text as Fn_DeleteALLData, so calling
        /// either has the same effect.
        /// </summary>
        public void fn_DeleteDataFormTable()
        {
            try
            {
                string sMySqlCon = ConfigurationManager.AppSettings["MySqlConnStr"];
                MySqlConnection objMySqlConn = new MySqlConnection(sMySqlCon);
                objMySqlConn.Open();
                MySqlCommand objMySqlCmd = new MySqlCommand("call Sp_DeleteAllData();", objMySqlConn);
                objMySqlCmd.CommandTimeout = 6000;
                objMySqlCmd.ExecuteNonQuery();
                objMySqlCmd.Dispose();
                objMySqlConn.Close();
                objMySqlConn.Dispose();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Calls Sp_DeleteDataForMaxDate with no arguments. No date is passed, so whatever rows it
        /// works on must be chosen on the database side.
        /// </summary>
        public void fn_DeleteDataFormTableforMax()
        {
            try
            {
                string sMySqlCon = ConfigurationManager.AppSettings["MySqlConnStr"];
                MySqlConnection objMySqlConn = new MySqlConnection(sMySqlCon);
                objMySqlConn.Open();
                MySqlCommand objMySqlCmd = new MySqlCommand("call Sp_DeleteDataForMaxDate();", objMySqlConn);
                objMySqlCmd.CommandTimeout = 6000;
                objMySqlCmd.ExecuteNonQuery();
                objMySqlCmd.Dispose();
                objMySqlConn.Close();
                objMySqlConn.Dispose();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Calls Sp_DeleteSMAwithRPTDATE_OneYearBackData as a stored procedure with one input, the
        /// reporting date string passed unchanged.
        /// </summary>
        public void fn_DeleteDataFormTableWithRPTDate_OneYearBackData(string Rpt_Date)
        {
            try
            {
                string sMySqlCon = ConfigurationManager.AppSettings["MySqlConnStr"];
                MySqlConnection objMySqlConn = new MySqlConnection(sMySqlCon);
                objMySqlConn.Open();
                MySqlCommand objMySqlCmd = new MySqlCommand("Sp_DeleteSMAwithRPTDATE_OneYearBackData;", objMySqlConn);
                // With CommandType.StoredProcedure the connector builds the call from the
                // procedure name and binds the parameter by name. @Reporting_Date must therefore
                // match the name the procedure declares.
                objMySqlCmd.CommandType = CommandType.StoredProcedure;
                objMySqlCmd.Parameters.AddWithValue("@Reporting_Date", Rpt_Date);
                objMySqlCmd.CommandTimeout = 6000;
                objMySqlCmd.ExecuteNonQuery();
                objMySqlCmd.Dispose();
                objMySqlConn.Close();
                objMySqlConn.Dispose();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void fn_UpdateYesNo_to_TrueFalse(string Rpt_Date)
        {
            try
            {
                string sMySqlCon = ConfigurationManager.AppSettings["MySqlConnStr"];
                MySqlConnection objMySqlConn = new MySqlConnection(sMySqlCon);
                objMySqlConn.Open();
                MySqlCommand objMySqlCmd = new MySqlCommand("Sp_UpdateYesNo_to_TrueFalse;", objMySqlConn);
                objMySqlCmd.CommandType = CommandType.StoredProcedure;
                objMySqlCmd.Parameters.AddWithValue("@Reporting_Date", Rpt_Date);
                objMySqlCmd.CommandTimeout = 6000;
                objMySqlCmd.ExecuteNonQuery();
                objMySqlCmd.Dispose();
                objMySqlConn.Close();
                objMySqlConn.Dispose();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// Same shape as the one-year variant, but it calls Sp_DeleteSMAwithRPTDATE and returns the
        /// count that ExecuteNonQuery reports for the call. Callers can compare that count with 0.
        /// Errors are rethrown and are never turned into a count.
        /// </summary>
        public int fn_DeleteDataFormTableWithRPTDate(string Rpt_Date)
        {
            // Overwritten by ExecuteNonQuery before the only return. The catch rethrows, so a
            // failed call never returns this starting 0.
            int irows = 0;
            try
            {
                string sMySqlCon1 = ConfigurationManager.AppSettings["MySqlConnStr"];
                MySqlConnection objMySqlConn1 = new MySqlConnection(sMySqlCon1);
                objMySqlConn1.Open();
                MySqlCommand objMySqlCmd1 = new MySqlCommand("Sp_DeleteSMAwithRPTDATE;", objMySqlConn1);
                objMySqlCmd1.CommandType = CommandType.StoredProcedure;
                objMySqlCmd1.Parameters.AddWithValue("@Reporting_Date", Rpt_Date);
                objMySqlCmd1.CommandTimeout = 6000;
                irows = objMySqlCmd1.ExecuteNonQuery();
                objMySqlCmd1.Dispose();
                objMySqlConn1.Close();
                objMySqlConn1.Dispose();
                return irows;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Calls Sp_DeleteAllDataWithNullValues with no arguments. The procedure alone decides
        /// which rows count as having null values.
        /// </summary>
        public void fn_DeleteAllDataWithNullValues()
        {
            try
            {
                string sMySqlCon = ConfigurationManager.AppSettings["MySqlConnStr"];
                MySqlConnection objMySqlConn = new MySqlConnection(sMySqlCon);
                objMySqlConn.Open();
                MySqlCommand objMySqlCmd = new MySqlCommand("call Sp_DeleteAllDataWithNullValues();", objMySqlConn);
                objMySqlCmd.CommandTimeout = 6000;
                objMySqlCmd.ExecuteNonQuery();
                objMySqlCmd.Dispose();
                objMySqlConn.Close();
                objMySqlConn.Dispose();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// sma2_rfafraud_Temp is one of the tables that fn_DumpDataInMySqlWithoutReportingDate pads
        /// rows for. That loader's Replace option only overwrites rows whose unique key matches, so
        /// rows from an earlier load stay in the table until this runs.
        /// </summary>
        public void fn_DeleteRFATempTableData()
        {
            try
            {
                //Delete record from Temp Table
                string sMySqlCon = ConfigurationManager.AppSettings["MySqlConnStr"];
                MySqlConnection objMySqlConn = new MySqlConnection(sMySqlCon);
                objMySqlConn.Open();
                MySqlCommand objMySqlCmd = new MySqlCommand("delete from sma2_rfafraud_Temp;", objMySqlConn);
                objMySqlCmd.CommandTimeout = 6000;
                objMySqlCmd.ExecuteNonQuery();
                objMySqlCmd.Dispose();
                objMySqlConn.Close();
                objMySqlConn.Dispose();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Leaves REPORTINGDATE_M holding a single row with PropPubstrReportingDate. The batch
        /// first deletes every row and then inserts one.
        /// </summary>
        public void fn_SaveReportingDate()
        {
            try
            {
                string sMySqlCon = ConfigurationManager.AppSettings["MySqlConnStr"];
                MySqlConnection objMySqlConn = new MySqlConnection(sMySqlCon);

                // Both statements run in one command and share the one parameter, with the DELETE
                // first. No transaction wraps them, so if the INSERT fails the table is left with
                // no rows. The INSERT lists no columns, so the table must have exactly one column.
                string sSql = "DELETE FROM REPORTINGDATE_M; INSERT INTO REPORTINGDATE_M VALUES (@ReportingDate);";

                objMySqlConn.Open();
                MySqlCommand objMySqlCmd = new MySqlCommand(sSql, objMySqlConn);
                objMySqlCmd.Parameters.AddWithValue("@ReportingDate", PropPubstrReportingDate);
                objMySqlCmd.CommandTimeout = 6000;
                objMySqlCmd.ExecuteNonQuery();
                objMySqlCmd.Dispose();
                objMySqlConn.Close();
                objMySqlConn.Dispose();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Uses the same single-row pattern, but the stored value is max(QuarterDate) from
        /// crilc_validationstatus, the latest quarter saved by fn_SaveQuarterStatus whatever its
        /// status. If crilc_validationstatus is empty, max yields NULL and one NULL row is
        /// inserted.
        /// </summary>
        public void fn_SaveReportingMaxDate()
        {
            try
            {
                string sMySqlCon = ConfigurationManager.AppSettings["MySqlConnStr"];
                MySqlConnection objMySqlConn = new MySqlConnection(sMySqlCon);
                // INSERT ... SELECT with an aggregate and no GROUP BY produces exactly one row, so
                // REPORTINGDATE_M ends up with one row, as it does in fn_SaveReportingDate.
                string sSql = "DELETE FROM REPORTINGDATE_M; INSERT INTO REPORTINGDATE_M(ReportingDate_M) select max(QuarterDate) from crilc_validationstatus";

                objMySqlConn.Open();
                MySqlCommand objMySqlCmd = new MySqlCommand(sSql, objMySqlConn);
                objMySqlCmd.CommandTimeout = 6000;
                objMySqlCmd.ExecuteNonQuery();
                objMySqlCmd.Dispose();
                objMySqlConn.Close();
                objMySqlConn.Dispose();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Records a pass or fail flag for the quarter in PropPubstrReportingDate. Any earlier row
        /// for that date is removed first, so through this method each QuarterDate appears at most
        /// once.
        /// </summary>
        public void fn_SaveQuarterStatus(bool bStatus)
        {
            try
            {
                short iStatus;
                // true becomes 1 and false becomes 0. FetchReportingReturn later selects only rows
                // with Status=1, so only quarters saved with true are offered there.
                if (bStatus)
                    iStatus = 1;
                else
                    iStatus = 0;

                string sMySqlCon = ConfigurationManager.AppSettings["MySqlConnStr"];
                MySqlConnection objMySqlConn = new MySqlConnection(sMySqlCon);

                // The INSERT has no column list, so the table must have exactly two columns. They
                // are filled in table order with the date first and then the status.
                string sSql = "DELETE FROM crilc_validationstatus where QuarterDate =@QuarterDate; INSERT INTO crilc_validationstatus VALUES (@QuarterDate,@Status);";

                objMySqlConn.Open();
                MySqlCommand objMySqlCmd = new MySqlCommand(sSql, objMySqlConn);
                objMySqlCmd.Parameters.AddWithValue("@QuarterDate", PropPubstrReportingDate);
                // Status is sent as the string "1" or "0", not as a number.
                objMySqlCmd.Parameters.AddWithValue("@Status", iStatus.ToString());
                objMySqlCmd.CommandTimeout = 6000;
                objMySqlCmd.ExecuteNonQuery();
                objMySqlCmd.Dispose();
                objMySqlConn.Close();
                objMySqlConn.Dispose();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Copies one cell range of one sheet into a MySQL table in three stages. It reads the
        /// range into a DataTable through OLEDB, writes each row as a line of ':;'-terminated
        /// fields ending with the reporting date, then bulk-loads that file and deletes it. The
        /// target table therefore needs one column per sheet column, followed by one for the date.
        /// Example: a row with cells " A1 ", 5 and an empty cell, with reporting date R, is written
        /// as A1:;5:;:;R:;
        /// </summary>
        public void fn_DumpDataInMySql(string sExcelName, string sExcelSheet, string sDbTable, string sStartIndx, string sEndIndx, int progress)
        {
            try
            {
                // HDR=NO makes the provider treat the first row of the range as data and name the
                // columns F1, F2 and so on. IMEX=1 reads columns of mixed type as text, so numbers
                // and dates arrive as strings.
                string sEXLConStr = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + PropPubstrInputFilePath + ";Extended Properties=\"Excel 12.0 Xml;HDR=NO;IMEX=1\"";

                using (OleDbConnection objOleDbConn = new OleDbConnection(sEXLConStr))
                {
                    // Sheet and range are joined into the provider's [Sheet$Start:End] form. For
                    // example, sheet Data with start A2 and end K500 reads [Data$A2:K500].
                    OleDbCommand objOleDbCmd = new OleDbCommand("Select * FROM [" + sExcelSheet + "$" + sStartIndx + ":" + sEndIndx + "]", objOleDbConn);

                    objOleDbConn.Open();
                    OleDbDataAdapter dataAdapter = new OleDbDataAdapter(objOleDbCmd);
                    System.Data.DataTable dtTable = new System.Data.DataTable();
                    // The whole range is held in memory before any file is written, so a failure
                    // while reading leaves no partial text file behind.
                    dataAdapter.Fill(dtTable);

                    // ConfigurationSettings.AppSettings reads the same appSettings section as
                    // ConfigurationManager. RepositoryPath is joined directly to the sheet name,
                    // so it must end with a path separator.
                    string path = ConfigurationSettings.AppSettings["RepositoryPath"];
                    // The name is <RepositoryPath><sheet><yyyy_MM_dd>.txt. Two runs for the same
                    // sheet on the same day therefore share a file name.
                    string FileName = path + sExcelSheet + DateTime.Now.Date.ToString("yyyy_MM_dd")+".txt";


                    // Deletes a leftover file with the same name first, such as one kept by an
                    // earlier run whose load threw, so old lines are not mixed into this load.
                    if (File.Exists(FileName))
                    {
                        File.Delete(FileName);
                    }

                    // StreamWriter(path) writes UTF-8 without a byte-order mark, so the first line
                    // starts directly with the first field. The using block closes and flushes the
                    // file before MySQL reads it.
                    using (StreamWriter writer = new StreamWriter(FileName))
                    {
                        foreach (DataRow row in dtTable.Rows)
                        {
                            StringBuilder Rowdata = new StringBuilder();
                            for (int i = 0; i < dtTable.Columns.Count; i++)
                            {
                                // Convert.ToString turns DBNull into an empty string, and Trim
                                // drops surrounding spaces. No escaping is applied, so a cell that
                                // contains ':;' or a line break adds extra fields or lines when
                                // the file is loaded.
                                Rowdata.Append(Convert.ToString(row[i]).Trim() + ":;");
                            }
                            // The reporting date is the final field on every line, so it lands in
                            // the table column after the sheet's last column.
                            Rowdata.Append(PropPubstrReportingDate + ":;");
                            writer.WriteLine(Rowdata.ToString());
                        }
                    }

                    string sMySqlCon = ConfigurationManager.AppSettings["MySqlConnStr"];
                    // The using statements release the reader and the MySQL connection even when
                    // the load throws. The explicit Close and Dispose calls inside run only on the
                    // success path.
                    using (OleDbDataReader objOleDbReader = objOleDbCmd.ExecuteReader())
                    using (MySqlConnection con = new MySqlConnection(sMySqlCon))
                    {
                        con.Open();
                        // The text file has no heading line, so no lines are skipped. The
                        // terminator is the line end StreamWriter.WriteLine writes. Replace
                        // makes a row whose unique key matches an existing row overwrite it rather
                        // than stop the load. The load timeout is 120 seconds, against the 6000
                        // used for procedure calls.
                        MySqlBulkLoader bulk = new MySqlBulkLoader(con)
                        {
                            TableName = sDbTable,
                            FieldTerminator = ":;",
                            LineTerminator = Environment.NewLine,
                            Local = true,
                            FileName = FileName.Replace("\\", "/"),
                            NumberOfLinesToSkip = 0,
                            Timeout = 120,
                            ConflictOption = MySqlBulkLoaderConflictOption.Replace
                        };

                        // Load issues LOAD DATA LOCAL INFILE, so the client reads the file and
                        // sends it to the server, and both the server and the connection settings
                        // must allow local loading. Backslashes were turned into forward slashes
                        // because the file name is placed inside that SQL statement. The row count
                        // that Load returns is not kept.
                        bulk.Load();

                        objOleDbReader.Close();
                        objOleDbReader.Dispose();

                        con.Close();
                        con.Dispose();

                    }

                    // The OLEDB connection is closed explicitly here, while the file is still on
                    // disk; the using block would also close it on the way out.
                    objOleDbConn.Close();
                    GC.Collect();


                    // Runs only after a successful load. If anything above throws, the file stays
                    // until the next run for the same sheet and day deletes it before writing.
                    if (File.Exists(FileName))
                    {
                        File.Delete(FileName);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns every column of the CONFIGURATION_M rows whose ExcelName is 'CRILC'. The filter
        /// is fixed in the SQL text, so no other ExcelName can be fetched through this method. When
        /// nothing matches, an empty DataTable is returned, not null.
        /// </summary>
        public System.Data.DataTable fn_FetchDataFromConfiguration()
        {
            System.Data.DataTable dtConfig = new System.Data.DataTable();
            try
            {
                string sMySqlCon = ConfigurationManager.AppSettings["MySqlConnStr"];
                using (MySqlConnection objMySqlConn = new MySqlConnection(sMySqlCon))
                {
                    objMySqlConn.Open();
                    using (MySqlCommand objMySqlCmd = new MySqlCommand("SELECT * FROM CONFIGURATION_M where ExcelName='CRILC';", objMySqlConn))
                    {
                        MySqlDataAdapter objMySqlAdp = new MySqlDataAdapter(objMySqlCmd);
                        objMySqlAdp.Fill(dtConfig);
                        objMySqlCmd.Dispose();
                    }
                    objMySqlConn.Close();
                    objMySqlConn.Dispose();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return dtConfig;
        }

        /// <summary>
        /// Returns at most four rows, ordered by QuarterDate from newest to oldest, so row 0 is the
        /// most recent saved quarter. With fewer than four saved quarters, all of them are
        /// returned.
        /// </summary>
        public System.Data.DataTable fn_GetValidationStatus()
        {
            var dtResult = new System.Data.DataTable();
            try
            {
                string sMySqlCon = ConfigurationManager.AppSettings["MySqlConnStr"];
                using (MySqlConnection objMySqlConn = new MySqlConnection(sMySqlCon))
                {
                    objMySqlConn.Open();
                    using (MySqlCommand objMySqlCmd = new MySqlCommand("SELECT * FROM crilc_validationstatus  order by QuarterDate DESC limit 4;", objMySqlConn))
                    {
                        MySqlDataAdapter objMySqlAdp = new MySqlDataAdapter(objMySqlCmd);
                        objMySqlAdp.Fill(dtResult);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return dtResult;
        }

        /// <summary>
        /// Calls Sp_AutoPopulate with no arguments. It works on whatever the tables hold at the
        /// time of the call.
        /// </summary>
        public void fn_AutoPopulate()
        {
            try
            {
                string sMySqlCon = ConfigurationManager.AppSettings["MySqlConnStr"];
                MySqlConnection objMySqlConn = new MySqlConnection(sMySqlCon);
                objMySqlConn.Open();
                MySqlCommand objMySqlCmd = new MySqlCommand("call Sp_AutoPopulate();", objMySqlConn);
                objMySqlCmd.CommandTimeout = 6000;
                objMySqlCmd.ExecuteNonQuery();
                objMySqlCmd.Dispose();
                objMySqlConn.Close();
                objMySqlConn.Dispose();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Calls Sp_CopySMA2TempDataIntoMainTable with no arguments, so it acts on whatever the
        /// temp tables hold when it is called.
        /// </summary>
        public void fn_CopyRFATempDataIntoMainTable()
        {
            try
            {
                //Copy to Main from Temp table
                string sMySqlCon = ConfigurationManager.AppSettings["MySqlConnStr"];
                MySqlConnection objMySqlConn = new MySqlConnection(sMySqlCon);
                objMySqlConn.Open();
                MySqlCommand objMySqlCmd = new MySqlCommand("call Sp_CopySMA2TempDataIntoMainTable();", objMySqlConn);
                objMySqlCmd.CommandTimeout = 6000;
                objMySqlCmd.ExecuteNonQuery();
                objMySqlCmd.Dispose();
                objMySqlConn.Close();
                objMySqlConn.Dispose();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void fn_CopyCirlemasterToMailcirclemaster(string Rdate)
        {
            try
            {
                string sMySqlCon = ConfigurationManager.AppSettings["MySqlConnStr"];
                MySqlConnection objMySqlConn = new MySqlConnection(sMySqlCon);
                objMySqlConn.Open();
                MySqlCommand objMySqlCmd = new MySqlCommand("Sp_CopyCirlemasterToMailcirclemaster;", objMySqlConn);
                objMySqlCmd.CommandType = CommandType.StoredProcedure;
                objMySqlCmd.Parameters.AddWithValue("@ReportingDate_P", Rdate);
                objMySqlCmd.CommandTimeout = 6000;
                objMySqlCmd.ExecuteNonQuery();
                objMySqlCmd.Dispose();
                objMySqlConn.Close();
                objMySqlConn.Dispose();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Calls Sp_CopyDatefromMainTables with no arguments over its own connection.
        /// </summary>
        public void fn_CopyDatefromMainTables()
        {
            try
            {
                string sMySqlCon = ConfigurationManager.AppSettings["MySqlConnStr"];
                MySqlConnection objMySqlConn = new MySqlConnection(sMySqlCon);
                objMySqlConn.Open();
                MySqlCommand objMySqlCmd = new MySqlCommand("call Sp_CopyDatefromMainTables();", objMySqlConn);
                objMySqlCmd.CommandTimeout = 6000;
                objMySqlCmd.ExecuteNonQuery();
                objMySqlCmd.Dispose();
                objMySqlConn.Close();
                objMySqlConn.Dispose();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Lists Pan and BorrowerName from Pan_Verify where the PAN does not appear in
        /// PANMASTER.PanNo. Under SQL's NOT IN rules, a single NULL PanNo in PANMASTER makes every
        /// comparison unknown, and the result comes back empty.
        /// </summary>
        public System.Data.DataTable fn_PanMissingFile()
        {
            System.Data.DataTable dtResult = new System.Data.DataTable();
            try
            {
                string sMySqlCon = ConfigurationManager.AppSettings["MySqlConnStr"];
                using (MySqlConnection objMySqlConn = new MySqlConnection(sMySqlCon))
                {
                    objMySqlConn.Open();
                    using (MySqlCommand objMySqlCmd = new MySqlCommand("select Pan,BorrowerName from Pan_Verify where " +
                                                                          " PAN NOT IN (select PanNo from PANMASTER);", objMySqlConn))
                    {
                        MySqlDataAdapter objMySqlAdp = new MySqlDataAdapter(objMySqlCmd);
                        objMySqlAdp.Fill(dtResult);
                        objMySqlCmd.Dispose();
                    }
                    objMySqlConn.Close();
                    objMySqlConn.Dispose();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return dtResult;
        }

        /// <summary>
        /// Runs SP_VALIDATE_INTEGER and then reads VALIDATE_INTEGER in one batch on one connection.
        /// Fill(DataTable) takes the first result set only, so this works as intended only while
        /// the procedure returns no result set of its own.
        /// </summary>
        public System.Data.DataTable fn_ExceptionFile()
        {
            System.Data.DataTable dtResult = new System.Data.DataTable();
            try
            {
                string sMySqlCon = ConfigurationManager.AppSettings["MySqlConnStr"];
                using (MySqlConnection objMySqlConn = new MySqlConnection(sMySqlCon))
                {
                    objMySqlConn.Open();
                    using (MySqlCommand objMySqlCmd = new MySqlCommand("CALL SP_VALIDATE_INTEGER();" +
                                                                        "SELECT * FROM VALIDATE_INTEGER;", objMySqlConn))
                    {
                        MySqlDataAdapter objMySqlAdp = new MySqlDataAdapter(objMySqlCmd);
                        objMySqlAdp.Fill(dtResult);
                        objMySqlCmd.Dispose();
                    }
                    objMySqlConn.Close();
                    objMySqlConn.Dispose();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return dtResult;
        }

        /// <summary>
        /// Runs Sp_ValidateData with the literal 'CRILC' and then Sp_ValidateWarnings. The second
        /// call starts only after the first finishes, and if the first raises an error the batch
        /// stops there and the error is rethrown. Nothing is returned here: fn_ErrorFile and
        /// fn_WarningsErrorFile read VALIDATIONDTL and VALIDATIONDTL_WARNING separately.
        /// </summary>
        public void fn_ValidateData()
        {
            try
            {
                string sMySqlCon = ConfigurationManager.AppSettings["MySqlConnStr"];
                MySqlConnection objMySqlConn = new MySqlConnection(sMySqlCon);
                objMySqlConn.Open();
                MySqlCommand objMySqlCmd = new MySqlCommand("call Sp_ValidateData('CRILC');" +
                                                              "call Sp_ValidateWarnings();", objMySqlConn);
                objMySqlCmd.CommandTimeout = 6000;
                objMySqlCmd.ExecuteNonQuery();
                objMySqlCmd.Dispose();
                objMySqlConn.Close();
                objMySqlConn.Dispose();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Calls Sp_ValidateDataSMA2 with the mode 'UPLOAD' and returns VALIDATIONDTL from the same
        /// batch. fn_RMMasterValidateData does the same with 'RM', so both read the one
        /// VALIDATIONDTL table. The first-result-set rule described for fn_ExceptionFile applies
        /// here too.
        /// </summary>
        public System.Data.DataTable fn_RFAValidateData()
        {
            System.Data.DataTable dtResult = new System.Data.DataTable();
            try
            {
                string sMySqlCon = ConfigurationManager.AppSettings["MySqlConnStr"];
                using (MySqlConnection objMySqlConn = new MySqlConnection(sMySqlCon))
                {
                    objMySqlConn.Open();
                    using (MySqlCommand objMySqlCmd = new MySqlCommand("CALL Sp_ValidateDataSMA2('UPLOAD');" +
                                                                        "SELECT * FROM VALIDATIONDTL;", objMySqlConn))
                    {
                        MySqlDataAdapter objMySqlAdp = new MySqlDataAdapter(objMySqlCmd);
                        objMySqlAdp.Fill(dtResult);
                        objMySqlCmd.Dispose();
                    }
                    objMySqlConn.Close();
                    objMySqlConn.Dispose();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return dtResult;
        }

        /// <summary>
        /// Chooses the validation procedure by formId. 1034 runs Sp_ValidateDataSMA2_Gen with
        /// Rdate, 1053 runs Sp_ValidateDataRDB_Gen with no arguments, and any other id runs
        /// nothing. VALIDATIONDTL is read afterwards in every case, so an unrecognised formId
        /// returns the table as it already stands. Example: formId 1053 with any Rdate gives the
        /// same call, because Rdate is only bound in the 1034 branch.
        /// </summary>
        public System.Data.DataTable fn_SMA2ValidateDataOnGeneration(string Rdate, int formId)
        {
            System.Data.DataTable dtResult = new System.Data.DataTable();
            try
            {
                string sMySqlCon = ConfigurationManager.AppSettings["MySqlConnStr"];
                using (MySqlConnection objMySqlConn = new MySqlConnection(sMySqlCon))
                {
                    objMySqlConn.Open();

                    if (formId == 1034)
                    {
                        MySqlCommand objMySqlCmd = new MySqlCommand("Sp_ValidateDataSMA2_Gen;", objMySqlConn);
                        objMySqlCmd.CommandType = CommandType.StoredProcedure;
                        objMySqlCmd.Parameters.AddWithValue("@ReportingDate_P", Rdate);
                        objMySqlCmd.CommandTimeout = 6000;
                        objMySqlCmd.ExecuteNonQuery();
                        objMySqlCmd.Dispose();
                    }
                    else if (formId == 1053)
                    {
                        MySqlCommand objMySqlCmd = new MySqlCommand("Sp_ValidateDataRDB_Gen;", objMySqlConn);
                        objMySqlCmd.CommandType = CommandType.StoredProcedure;
                        objMySqlCmd.CommandTimeout = 6000;
                        objMySqlCmd.ExecuteNonQuery();
                        objMySqlCmd.Dispose();
                    }

                    // Runs on the same open connection after the branch, so any procedure chosen
                    // above has completed before this SELECT reads the table.
                    using (MySqlCommand objMySqlCmd = new MySqlCommand("SELECT * FROM VALIDATIONDTL;", objMySqlConn))
                    {
                        MySqlDataAdapter objMySqlAdp = new MySqlDataAdapter(objMySqlCmd);
                        objMySqlAdp.Fill(dtResult);
                        objMySqlCmd.Dispose();
                    }
                    objMySqlConn.Close();
                    objMySqlConn.Dispose();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return dtResult;
        }

        /// <summary>
        /// Same pattern as fn_RFAValidateData, with the mode 'RM'. It returns VALIDATIONDTL from
        /// the same batch, subject to the same first-result-set rule.
        /// </summary>
        public System.Data.DataTable fn_RMMasterValidateData()
        {
            System.Data.DataTable dtResult = new System.Data.DataTable();
            try
            {
                string sMySqlCon = ConfigurationManager.AppSettings["MySqlConnStr"];
                using (MySqlConnection objMySqlConn = new MySqlConnection(sMySqlCon))
                {
                    objMySqlConn.Open();
                    using (MySqlCommand objMySqlCmd = new MySqlCommand("CALL Sp_ValidateDataSMA2('RM');" +
                                                                        "SELECT * FROM VALIDATIONDTL;", objMySqlConn))
                    {
                        MySqlDataAdapter objMySqlAdp = new MySqlDataAdapter(objMySqlCmd);
                        objMySqlAdp.Fill(dtResult);
                        objMySqlCmd.Dispose();
                    }
                    objMySqlConn.Close();
                    objMySqlConn.Dispose();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return dtResult;
        }

        /// <summary>
        /// Reads validationdtl without calling any validation procedure, so it returns the table as
        /// it currently stands. It names the same table as VALIDATIONDTL elsewhere only when the
        /// server compares table names case-insensitively.
        /// </summary>
        public System.Data.DataTable fn_ErrorFile()
        {
            System.Data.DataTable dtResult = new System.Data.DataTable();
            try
            {
                string sMySqlCon = ConfigurationManager.AppSettings["MySqlConnStr"];
                using (MySqlConnection objMySqlConn = new MySqlConnection(sMySqlCon))
                {
                    objMySqlConn.Open();
                    using (MySqlCommand objMySqlCmd = new MySqlCommand("SELECT * FROM validationdtl;", objMySqlConn))
                    {
                        MySqlDataAdapter objMySqlAdp = new MySqlDataAdapter(objMySqlCmd);
                        objMySqlAdp.Fill(dtResult);
                        objMySqlCmd.Dispose();
                    }
                    objMySqlConn.Close();
                    objMySqlConn.Dispose();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return dtResult;
        }

        /// <summary>
        /// Reads VALIDATIONDTL_WARNING as it stands. No procedure is called here.
        /// </summary>
        public System.Data.DataTable fn_WarningsErrorFile()
        {
            System.Data.DataTable dtResult = new System.Data.DataTable();
            try
            {
                string sMySqlCon = ConfigurationManager.AppSettings["MySqlConnStr"];
                using (MySqlConnection objMySqlConn = new MySqlConnection(sMySqlCon))
                {
                    objMySqlConn.Open();
                    using (MySqlCommand objMySqlCmd = new MySqlCommand("SELECT * FROM VALIDATIONDTL_WARNING;", objMySqlConn))
                    {
                        MySqlDataAdapter objMySqlAdp = new MySqlDataAdapter(objMySqlCmd);
                        objMySqlAdp.Fill(dtResult);
                        objMySqlCmd.Dispose();
                    }
                    objMySqlConn.Close();
                    objMySqlConn.Dispose();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return dtResult;
        }

        /// <summary>
        /// Follows the same read, write, load and delete sequence as fn_DumpDataInMySql. The
        /// difference is that each line starts with a running row number, and the trailing fields
        /// depend on the target table name instead of always ending with the reporting date.
        /// </summary>
        public void fn_DumpDataInMySqlWithoutReportingDate(string sExcelName, string sExcelSheet, string sDbTable, string sStartIndx, string sEndIndx, int progress)
        {
            try
            {
                string sEXLConStr = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + PropPubstrInputFilePath + ";Extended Properties=\"Excel 12.0 Xml;HDR=NO;IMEX=1\"";

                using (OleDbConnection objOleDbConn = new OleDbConnection(sEXLConStr))
                {
                    OleDbCommand objOleDbCmd = new OleDbCommand("Select * FROM [" + sExcelSheet + "$" + sStartIndx + ":" + sEndIndx + "]", objOleDbConn);

                    objOleDbConn.Open();
                    OleDbDataAdapter dataAdapter = new OleDbDataAdapter(objOleDbCmd);
                    System.Data.DataTable dtTable = new System.Data.DataTable();
                    dataAdapter.Fill(dtTable);

                    string path = ConfigurationSettings.AppSettings["RepositoryPath"];
                    // Uses the same <RepositoryPath><sheet><yyyy_MM_dd>.txt naming as
                    // fn_DumpDataInMySql. Both dump methods therefore share a file name when they
                    // run the same sheet on the same day, and each deletes any existing copy
                    // first.
                    string FileName = path + sExcelSheet + DateTime.Now.Date.ToString("yyyy_MM_dd") + ".txt";

                    if (File.Exists(FileName))
                    {
                        File.Delete(FileName);
                    }

                    int count = 1;
                    using (StreamWriter writer = new StreamWriter(FileName))
                    {
                        foreach (DataRow row in dtTable.Rows)
                        {
                            StringBuilder Rowdata = new StringBuilder();

                            Rowdata.Append(count.ToString() + ":;");
                            for (int i = 0; i < dtTable.Columns.Count; i++)
                            {
                                Rowdata.Append(Convert.ToString(row[i]).Trim() + ":;");
                            }
                            count = count + 1;
                            // The three checks use case-sensitive substring matches and are
                            // independent of each other. sma2_sma2_Temp gets the date plus four
                            // empty fields, sma2_jlfformation_Temp the date plus three,
                            // sma2_rfafraud_Temp the date plus two, and any other table gets no
                            // date. Example: row (P1, Name) for sma2_rfafraud_Temp with date R
                            // becomes 1:;P1:;Name:;R:;:;:;
                            if (sDbTable.Contains("sma2_sma2_Temp"))
                                Rowdata.Append(PropPubstrReportingDate + ":;" + "" + ":;" + "" + ":;" + "" + ":;" + "" + ":;");
                            if (sDbTable.Contains("sma2_jlfformation_Temp"))
                                Rowdata.Append(PropPubstrReportingDate + ":;" + "" + ":;" + "" + ":;" + "" + ":;");
                            if (sDbTable.Contains("sma2_rfafraud_Temp"))
                                Rowdata.Append(PropPubstrReportingDate + ":;" + "" + ":;" + "" + ":;");

                            // The line is written only after every field for the row has been
                            // appended.
                            writer.WriteLine(Rowdata.ToString());
                        }
                    }

                    string sMySqlCon = ConfigurationManager.AppSettings["MySqlConnStr"];
                    using (OleDbDataReader objOleDbReader = objOleDbCmd.ExecuteReader())
                    using (MySqlConnection con = new MySqlConnection(sMySqlCon))
                    {
                        con.Open();
                        // Uses the same loader settings as fn_DumpDataInMySql, so the line layout
                        // built above must match the column order of sDbTable exactly.
                        MySqlBulkLoader bulk = new MySqlBulkLoader(con)
                        {
                            TableName = sDbTable,
                            FieldTerminator = ":;",
                            LineTerminator = Environment.NewLine,
                            Local = true,
                            FileName = FileName.Replace("\\", "/"),
                            NumberOfLinesToSkip = 0,
                            Timeout = 120,
                            ConflictOption = MySqlBulkLoaderConflictOption.Replace
                        };

                        // Issues the same LOAD DATA LOCAL call as the other dump method. Its
                        // return value is not kept.
                        bulk.Load();

                        objOleDbReader.Close();
                        objOleDbReader.Dispose();

                        con.Close();
                        con.Dispose();

                    }

                    objOleDbConn.Close();
                    GC.Collect();

                    // Reached only after a successful load. On failure the file stays until the
                    // next same-day run for this sheet deletes it.
                    if (File.Exists(FileName))
                    {
                        File.Delete(FileName);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion

        #region SMA2
        /// <summary>
        /// Returns only the Name column of TypeOfReportMaster. There is no ORDER BY, so row order
        /// is whatever the server returns.
        /// </summary>
        public DataTable Fn_GetTypeofReport()
        {
            DataTable dt = new DataTable();
            try
            {
                string sMySqlCon = ConfigurationManager.AppSettings["MySqlConnStr"];
                using (MySqlConnection objMySqlConn = new MySqlConnection(sMySqlCon))
                {
                    objMySqlConn.Open();
                    using (MySqlCommand objMySqlCmd = new MySqlCommand("select Name from TypeOfReportMaster;", objMySqlConn))
                    {
                        MySqlDataAdapter objMySqlAdp = new MySqlDataAdapter(objMySqlCmd);
                        objMySqlAdp.Fill(dt);
                        objMySqlCmd.Dispose();
                    }
                    objMySqlConn.Close();
                    objMySqlConn.Dispose();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return dt;
        }

        /// <summary>
        /// Returns the quarters saved with Status=1, newest first, as Value/Text pairs. Value is
        /// yyyy-mm-dd, and Text is the full month name, the day without a leading zero and the
        /// four-digit year. Sorting on the formatted Value string gives date order, because that
        /// form sorts the same way as the date itself.
        /// </summary>
        public DataTable FetchReportingReturn()
        {
            DataTable dt = new DataTable();
            try
            {
                string sMySqlCon = ConfigurationManager.AppSettings["MySqlConnStr"];
                using (MySqlConnection objMySqlConn = new MySqlConnection(sMySqlCon))
                {
                    objMySqlConn.Open();
                    using (MySqlCommand objMySqlCmd = new MySqlCommand("select DATE_FORMAT(QuarterDate, '%Y-%m-%d') as Value, DATE_FORMAT(QuarterDate,'%M %e, %Y') as Text FROM crilc_validationstatus where Status=1 order by DATE_FORMAT(QuarterDate, '%Y-%m-%d') desc;", objMySqlConn))
                    {
                        MySqlDataAdapter objMySqlAdp = new MySqlDataAdapter(objMySqlCmd);
                        objMySqlAdp.Fill(dt);
                        objMySqlCmd.Dispose();
                    }
                    objMySqlConn.Close();
                    objMySqlConn.Dispose();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return dt;
        }

        /// <summary>
        /// Returns each distinct ReportingDate in sma2_rfafraud as a Value/Text pair, newest first,
        /// with a placeholder row inserted ahead of them.
        /// </summary>
        public DataTable FetchRFAReturnDates()
        {
            DataTable dt = new DataTable();
            try
            {
                string sMySqlCon = ConfigurationManager.AppSettings["MySqlConnStr"];
                using (MySqlConnection objMySqlConn = new MySqlConnection(sMySqlCon))
                {
                    objMySqlConn.Open();

                    string sSQL = "select * from (" +
                               "                              " +
                               "                                   select distinct DATE_FORMAT(ReportingDate, '%Y-%m-%d') as Value,DATE_FORMAT(ReportingDate,'%M %e, %Y') as Text FROM sma2_rfafraud" +
                               "                                    ) final order by Value desc  ;";

                    MySqlCommand objMySqlCmd = new MySqlCommand(sSQL, objMySqlConn);
                    MySqlDataAdapter objMySqlAdp = new MySqlDataAdapter(objMySqlCmd);
                    objMySqlAdp.Fill(dt);
                    DataRow dr = dt.NewRow();
                    dr[0] = "Select Date";
                    dr[1] = "Select Date";
                    // The placeholder, with both columns set to "Select Date", is inserted at
                    // index 0 after the rows are sorted, so it stays first. With no data rows the
                    // table holds only the placeholder, and a caller reading Value must skip it.
                    dt.Rows.InsertAt(dr, 0);
                    objMySqlCmd.Dispose();

                    objMySqlConn.Close();
                    objMySqlConn.Dispose();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return dt;
        }

        /// <summary>
        /// Returns the sma2_sma2 rows for one reporting date. The match compares the column
        /// formatted as yyyy-mm-dd with RptDate, so RptDate must be in exactly that form; a value
        /// with a time part or another order matches nothing. ReportingDate comes back as a string
        /// in the same form.
        /// </summary>
        public System.Data.DataTable fn_GetSMA2Data(string RptDate)
        {
            System.Data.DataTable dt = new System.Data.DataTable();
            try
            {
                string sMySqlCon = ConfigurationManager.AppSettings["MySqlConnStr"];
                using (MySqlConnection objMySqlConn = new MySqlConnection(sMySqlCon))
                {
                    objMySqlConn.Open();
                    using (MySqlCommand objMySqlCmd = new MySqlCommand("select PAN,BorrowerName " +
                                                                        ",DatewhentheBorrowerClassifiedas " +
                                                                        ",DatewhentheBorrowerClassifiedas_Modify" +
                                                                        ",TotalLimitSanctionedFundedNonfunded " +
                                                                        ",AmountOutstanding " +
                                                                        ",SecuredAmount " +
                                                                        ",TypeofSecurity" +
                                                                        ",WhethertheBorrowerwasclassifiedasSMA1 " +
                                                                        ",Date1 " +
                                                                        ",Date1_Modify " +
                                                                        ",Date2 " +
                                                                        ",Date2_Modify " +
                                                                        ",Date3 " +
                                                                        ",Date3_Modify " +
                                                                        ",Remarks " +
                                                                        ",date_format(ReportingDate,'%Y-%m-%d') as ReportingDate " +
                                                                        " from " +
                                                                        "sma2_sma2 where date_format(ReportingDate,'%Y-%m-%d')=@RptDate", objMySqlConn))
                    {
                        // A null RptDate becomes an empty string, which matches no row. Trim('\'')
                        // strips single quotes at both ends, so a value passed as a quoted
                        // literal, such as 'X', is compared as X.
                        objMySqlCmd.Parameters.AddWithValue("@RptDate", (RptDate ?? "").Trim('\''));
                        MySqlDataAdapter objMySqlAdp = new MySqlDataAdapter(objMySqlCmd);
                        objMySqlAdp.Fill(dt);
                        objMySqlCmd.Dispose();
                    }
                    objMySqlConn.Close();
                    objMySqlConn.Dispose();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return dt;
        }

        /// <summary>
        /// Returns the sma2_jlfformation rows for one reporting date, using the same yyyy-mm-dd
        /// text match and the same null and quote handling as fn_GetSMA2Data.
        /// </summary>
        public DataTable fn_GetJLFData(string RptDate)
        {
            DataTable dt = new DataTable();
            try
            {
                string sMySqlCon = ConfigurationManager.AppSettings["MySqlConnStr"];
                using (MySqlConnection objMySqlConn = new MySqlConnection(sMySqlCon))
                {
                    objMySqlConn.Open();
                    using (MySqlCommand objMySqlCmd = new MySqlCommand(@"select  PAN ,BorrowerName ,DatewhentheJLFwasFormed
                                                        ,DatewhentheJLFwasFormed_Modify
                                                        ,TotalExposureAllJLFMember ,TotalAmountOutstanding
                                                        ,TypeoftheJLFMember 
                                                        ,TypeoftheJLFMember_Modify ,NameoftheJLFMembers 
                                                        ,NameoftheJLFMembers_Modify, Remarks 
                                                        ,Remarks_Modify,date_format(ReportingDate,'%Y-%m-%d') as ReportingDate
                                                        from sma2_jlfformation where date_format(ReportingDate,'%Y-%m-%d') =@RptDate", objMySqlConn))
                    {
                        objMySqlCmd.Parameters.AddWithValue("@RptDate", (RptDate ?? "").Trim('\''));
                        MySqlDataAdapter objMySqlAdp = new MySqlDataAdapter(objMySqlCmd);
                        objMySqlAdp.Fill(dt);
                        objMySqlCmd.Dispose();
                    }
                    objMySqlConn.Close();
                    objMySqlConn.Dispose();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return dt;
        }

        /// <summary>
        /// Returns the sma2_rfafraud rows for one reporting date, using the same yyyy-mm-dd text
        /// match and the same null and quote handling as fn_GetSMA2Data.
        /// </summary>
        public DataTable fn_GetRFAData(string RptDate)
        {
            System.Data.DataTable dt = new System.Data.DataTable();
            try
            {
                string sMySqlCon = ConfigurationManager.AppSettings["MySqlConnStr"];
                using (MySqlConnection objMySqlConn = new MySqlConnection(sMySqlCon))
                {
                    objMySqlConn.Open();
                    using (MySqlCommand objMySqlCmd = new MySqlCommand("select PAN " +
                                                                        ",BorrowerName " +
                                                                        ",BankingArrangement " +
                                                                        ",TotalAmountOutstanding " +
                                                                        ",TotalExposure " +
                                                                        ",RfaFraud " +
                                                                        ",DateofFraudRfaClassification " +
                                                                        ",DateofFraudRfaClassification_Modify " +
                                                                        ",StaffInvolvement " +
                                                                        ",EarlyWarningSignalsForRFA " +
                                                                        ",WhetherComplaintfiledwithPoliceCBI" +
                                                                        ",DateofComplaint " +
                                                                        ",DateofComplaint_Modify " +
                                                                        ",WhetherFIRfiled " +
                                                                        ",DateofFIR " +
                                                                        ",DateofFIR_Modify" +
                                                                        "," +
                                                                        "Remarks" +
                                                                        ",date_format(ReportingDate,'%Y-%m-%d') as ReportingDate" +
                                                                        " from " +
                                                                        "sma2_rfafraud where date_format(ReportingDate,'%Y-%m-%d')=@RptDate", objMySqlConn))
                    {
                        objMySqlCmd.Parameters.AddWithValue("@RptDate", (RptDate ?? "").Trim('\''));
                        MySqlDataAdapter objMySqlAdp = new MySqlDataAdapter(objMySqlCmd);
                        objMySqlAdp.Fill(dt);
                        objMySqlCmd.Dispose();
                    }
                    objMySqlConn.Close();
                    objMySqlConn.Dispose();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return dt;
        }

        /// <summary>
        /// Returns the Id and Name columns of RfaFruadMaster, with no filter or ordering.
        /// </summary>
        public DataTable fn_GetRfaFraudMasterDDl()
        {
            System.Data.DataTable dt = new System.Data.DataTable();
            try

            {
                string sMySqlCon = ConfigurationManager.AppSettings["MySqlConnStr"];
                using (MySqlConnection objMySqlConn = new MySqlConnection(sMySqlCon))
                {
                    objMySqlConn.Open();
                    using (MySqlCommand objMySqlCmd = new MySqlCommand("select Id, Name from RfaFruadMaster;", objMySqlConn))
                    {
                        MySqlDataAdapter objMySqlAdp = new MySqlDataAdapter(objMySqlCmd);
                        objMySqlAdp.Fill(dt);
                        objMySqlCmd.Dispose();
                    }
                    objMySqlConn.Close();
                    objMySqlConn.Dispose();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return dt;
        }

        /// <summary>
        /// Returns every column of earlywarningmaster, with no filter or ordering.
        /// </summary>
        public DataTable fn_GetEarlyWarningMaster()
        {
            DataTable dt = new DataTable();
            try
            {
                string sMySqlCon = ConfigurationManager.AppSettings["MySqlConnStr"];
                using (MySqlConnection objMySqlConn = new MySqlConnection(sMySqlCon))
                {
                    objMySqlConn.Open();
                    using (MySqlCommand objMySqlCmd = new MySqlCommand("select * from earlywarningmaster;", objMySqlConn))
                    {
                        MySqlDataAdapter objMySqlAdp = new MySqlDataAdapter(objMySqlCmd);
                        objMySqlAdp.Fill(dt);
                        objMySqlCmd.Dispose();
                    }
                    objMySqlConn.Close();
                    objMySqlConn.Dispose();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return dt;
        }

        /// <summary>
        /// Returns every column of bankingarrangementmaster, with no filter or ordering.
        /// </summary>
        public DataTable fn_GetBankingArrangementMaster()
        {
            DataTable dt = new DataTable();
            try
            {
                string sMySqlCon = ConfigurationManager.AppSettings["MySqlConnStr"];
                using (MySqlConnection objMySqlConn = new MySqlConnection(sMySqlCon))
                {
                    objMySqlConn.Open();
                    using (MySqlCommand objMySqlCmd = new MySqlCommand("select * from bankingarrangementmaster;", objMySqlConn))
                    {
                        MySqlDataAdapter objMySqlAdp = new MySqlDataAdapter(objMySqlCmd);
                        objMySqlAdp.Fill(dt);
                        objMySqlCmd.Dispose();
                    }
                    objMySqlConn.Close();
                    objMySqlConn.Dispose();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return dt;
        }

        /// <summary>
        /// Returns every column of TypeofsecurityMaster, with no filter or ordering.
        /// </summary>
        public DataTable fn_GetTypeofsecurityDDL()
        {
            DataTable dt = new DataTable();
            try
            {
                string sMySqlCon = ConfigurationManager.AppSettings["MySqlConnStr"];
                using (MySqlConnection objMySqlConn = new MySqlConnection(sMySqlCon))
                {
                    objMySqlConn.Open();
                    using (MySqlCommand objMySqlCmd = new MySqlCommand("select * from TypeofsecurityMaster;", objMySqlConn))
                    {
                        MySqlDataAdapter objMySqlAdp = new MySqlDataAdapter(objMySqlCmd);
                        objMySqlAdp.Fill(dt);
                        objMySqlCmd.Dispose();
                    }
                    objMySqlConn.Close();
                    objMySqlConn.Dispose();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return dt;
        }

        /// <summary>
        /// Returns every column of TypeofJLFMaster, with no filter or ordering.
        /// </summary>
        public DataTable fn_GetTypeofJLFDDL()
        {
            DataTable dt = new DataTable();
            try
            {
                string sMySqlCon = ConfigurationManager.AppSettings["MySqlConnStr"];
                using (MySqlConnection objMySqlConn = new MySqlConnection(sMySqlCon))
                {
                    objMySqlConn.Open();
                    using (MySqlCommand objMySqlCmd = new MySqlCommand("select * from TypeofJLFMaster;", objMySqlConn))
                    {
                        MySqlDataAdapter objMySqlAdp = new MySqlDataAdapter(objMySqlCmd);
                        objMySqlAdp.Fill(dt);
                        objMySqlCmd.Dispose();
                    }
                    objMySqlConn.Close();
                    objMySqlConn.Dispose();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return dt;
        }

        /// <summary>
        /// Returns every column of leadbankmaster, with no filter or ordering.
        /// </summary>
        public DataTable fn_GetNameJLFDDL()
        {
            DataTable dt = new DataTable();
            try
            {
                string sMySqlCon = ConfigurationManager.AppSettings["MySqlConnStr"];
                using (MySqlConnection objMySqlConn = new MySqlConnection(sMySqlCon))
                {
                    objMySqlConn.Open();
                    using (MySqlCommand objMySqlCmd = new MySqlCommand("select * from leadbankmaster;", objMySqlConn))
                    {
                        MySqlDataAdapter objMySqlAdp = new MySqlDataAdapter(objMySqlCmd);
                        objMySqlAdp.Fill(dt);
                        objMySqlCmd.Dispose();
                    }
                    objMySqlConn.Close();
                    objMySqlConn.Dispose();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return dt;
        }

        public int fn_UpdateSMA2(string PAN, string TypeofSecurity, string DatewhentheBorrowerClassifiedas_Modify
                                , string Date1_Modify, string Date2_Modify, string Date3_Modify
                                , string ReportingDate, string BorrowerName, string TotalLimitSactioned
                                , string AmountOutstanding, string SecuredAmount, string WhetherTheBorrowerWasClassifiedAsSMA1, string Remarks)
        {
            int irows = 0;
            try
            {
                string sMySqlCon = ConfigurationManager.AppSettings["MySqlConnStr"];
                using (MySqlConnection objMySqlConn = new MySqlConnection(sMySqlCon))
                {
                    objMySqlConn.Open();
                    using (MySqlCommand objMySqlCmd = new MySqlCommand("Sp_UpdateSMA2;", objMySqlConn))
                    {
                        objMySqlCmd.CommandType = CommandType.StoredProcedure;

                        objMySqlCmd.Parameters.AddWithValue("@PAN_P", PAN);
                        objMySqlCmd.Parameters.AddWithValue("@TypeofSecurity_P", TypeofSecurity);
                        objMySqlCmd.Parameters.AddWithValue("@DatewhentheBorrowerClassifiedas_P", DatewhentheBorrowerClassifiedas_Modify);
                        objMySqlCmd.Parameters.AddWithValue("@Date1_P", Date1_Modify);
                        objMySqlCmd.Parameters.AddWithValue("@Date2_P", Date2_Modify);
                        objMySqlCmd.Parameters.AddWithValue("@Date3_P", Date3_Modify);
                        objMySqlCmd.Parameters.AddWithValue("@ReportingDate_P", ReportingDate);
                        objMySqlCmd.Parameters.AddWithValue("@BorrowerName_P", BorrowerName);
                        objMySqlCmd.Parameters.AddWithValue("@TotalLimitSactioned_P", TotalLimitSactioned);
                        objMySqlCmd.Parameters.AddWithValue("@AmountOutstanding_P", AmountOutstanding);
                        objMySqlCmd.Parameters.AddWithValue("@SecuredAmount_P", SecuredAmount);
                        objMySqlCmd.Parameters.AddWithValue("@WhetherTheBorrowerWasClassifiedAsSMA1_P", WhetherTheBorrowerWasClassifiedAsSMA1);
                        objMySqlCmd.Parameters.AddWithValue("@Remarks_P", Remarks);
                        objMySqlCmd.CommandTimeout = 6000;
                        // The count is whatever the connector reports for the procedure call. An
                        // error never reaches the return, because the catch rethrows it.
                        irows = objMySqlCmd.ExecuteNonQuery();
                        objMySqlCmd.Dispose();
                    }

                    objMySqlConn.Close();
                    objMySqlConn.Dispose();
                }
                return irows;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public int fn_UpdateRFA(string PAN, string DateofFraudRfaClassification, string DateofComplaint, string DateofFIR, string StrRfaFraud, string StrStaffInvolve, string StrEarlyWarning, string StrComplaint, string StrFIR,
                            string ReportingDate, string BorrowerName, string TotalAmountOutstanding, string TotalExposer, string Remarks, string CheckedBankingArrangement)

        {
            int irows = 0;
            try
            {
                string sMySqlCon = ConfigurationManager.AppSettings["MySqlConnStr"];
                using (MySqlConnection objMySqlConn = new MySqlConnection(sMySqlCon))
                {
                    objMySqlConn.Open();
                    using (MySqlCommand objMySqlCmd = new MySqlCommand("Sp_UpdateRFA;", objMySqlConn))
                    {
                        objMySqlCmd.CommandType = CommandType.StoredProcedure;

                        objMySqlCmd.Parameters.AddWithValue("@PAN_P", PAN);
                        objMySqlCmd.Parameters.AddWithValue("@DateofFraudRfaClassification_P", DateofFraudRfaClassification);
                        objMySqlCmd.Parameters.AddWithValue("@DateofComplaint_P", DateofComplaint);
                        objMySqlCmd.Parameters.AddWithValue("@DateofFIR_P", DateofFIR);
                        objMySqlCmd.Parameters.AddWithValue("@RfaFraud_P", StrRfaFraud);
                        objMySqlCmd.Parameters.AddWithValue("@StaffInvolvement_P", StrStaffInvolve);
                        objMySqlCmd.Parameters.AddWithValue("@CheckedEarlyWarning", StrEarlyWarning);
                        objMySqlCmd.Parameters.AddWithValue("@WhetherComplaintfiledwithPoliceCBI_P", StrComplaint);
                        objMySqlCmd.Parameters.AddWithValue("@WhetherFIRfiled_P", StrFIR);
                        objMySqlCmd.Parameters.AddWithValue("@ReportingDate_P", ReportingDate);
                        objMySqlCmd.Parameters.AddWithValue("@BorrowerName_P", BorrowerName);
                        objMySqlCmd.Parameters.AddWithValue("@TotalAmountOutstanding_P", TotalAmountOutstanding);
                        objMySqlCmd.Parameters.AddWithValue("@TotalExposer_P", TotalExposer);
                        objMySqlCmd.Parameters.AddWithValue("@Remarks_P", Remarks);
                        objMySqlCmd.Parameters.AddWithValue("@CheckedBankingArrangement_P", CheckedBankingArrangement);
                        objMySqlCmd.CommandTimeout = 6000;
                        irows = objMySqlCmd.ExecuteNonQuery();
                        objMySqlCmd.Dispose();
                    }

                    objMySqlConn.Close();
                    objMySqlConn.Dispose();
                }
                return irows;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public int fn_UpdateJLF(string PAN, string TypeofJLFMember, string NameOfJLF, string DatewhentheJLFwasFormed,
                            string ReportingDate, string Remarks, string BorrowerName, string TotalExposerAllJLFMember,
                            string TotalAmountOutstanding, string Remarks_Modify)

        {
            int irows = 0;
            try
            {
                string sMySqlCon = ConfigurationManager.AppSettings["MySqlConnStr"];
                using (MySqlConnection objMySqlConn = new MySqlConnection(sMySqlCon))
                {
                    objMySqlConn.Open();
                    using (MySqlCommand objMySqlCmd = new MySqlCommand("Sp_UpdateJLF;", objMySqlConn))
                    {
                        objMySqlCmd.CommandType = CommandType.StoredProcedure;

                        objMySqlCmd.Parameters.AddWithValue("@PAN_P", PAN);
                        objMySqlCmd.Parameters.AddWithValue("@TypeofJLFMember_P", TypeofJLFMember);
                        objMySqlCmd.Parameters.AddWithValue("@NameJLFMember_P", NameOfJLF);
                        objMySqlCmd.Parameters.AddWithValue("@DatewhentheJLFwasFormed_P", DatewhentheJLFwasFormed);
                        objMySqlCmd.Parameters.AddWithValue("@Remarks_P", Remarks);
                        objMySqlCmd.Parameters.AddWithValue("@ReportingDate_P", ReportingDate);
                        objMySqlCmd.Parameters.AddWithValue("@BorrowerName_P", BorrowerName);
                        objMySqlCmd.Parameters.AddWithValue("@TotalExposerAllJLFMember_P", TotalExposerAllJLFMember);
                        objMySqlCmd.Parameters.AddWithValue("@TotalAmountOutstanding_P", TotalAmountOutstanding);
                        objMySqlCmd.Parameters.AddWithValue("@Remarks_Modify_P", Remarks_Modify);
                        objMySqlCmd.CommandTimeout = 6000;
                        irows = objMySqlCmd.ExecuteNonQuery();
                        objMySqlCmd.Dispose();
                    }

                    objMySqlConn.Close();
                    objMySqlConn.Dispose();
                }
                return irows;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Calls SP_RFADateFormat with no arguments.
        /// </summary>
        public void fn_UpdateAllDateFormat()
        {
            try
            {
                string sMySqlCon = ConfigurationManager.AppSettings["MySqlConnStr"];
                MySqlConnection objMySqlConn = new MySqlConnection(sMySqlCon);
                objMySqlConn.Open();
                MySqlCommand objMySqlCmd = new MySqlCommand("call SP_RFADateFormat();", objMySqlConn);
                objMySqlCmd.CommandTimeout = 6000;
                objMySqlCmd.ExecuteNonQuery();
                objMySqlCmd.Dispose();
                objMySqlConn.Close();
                objMySqlConn.Dispose();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Switches the picker to a custom yyyy-MM-dd display. Only the way the value is shown
        /// changes; the value itself stays the same.
        /// </summary>
        public void SetDatePickerYearFormat(DateTimePicker dtPicker)
        {
            try
            {
                dtPicker.Format = DateTimePickerFormat.Custom;
                dtPicker.CustomFormat = "yyyy-MM-dd";
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Shows StrDate in the picker as yyyy-MM-dd, or blanks the display when StrDate is empty.
        /// Blanking only changes the format, so Value keeps its previous date, and callers must
        /// track the blank state some other way.
        /// </summary>
        public void SetDateFormat(string StrDate, DateTimePicker dtPicker)
        {
            try
            {
                // Only the exact empty string takes the blank branch. A single space goes to Parse
                // and throws FormatException, and null also reaches Parse, which throws
                // ArgumentNullException.
                if (StrDate != "")
                {
                    dtPicker.Format = DateTimePickerFormat.Custom;
                    dtPicker.CustomFormat = "yyyy-MM-dd";
                    // DateTime.Parse reads the text using the current culture's rules.
                    // DateTimePicker also throws if the parsed date lies outside its MinDate to
                    // MaxDate range.
                    dtPicker.Value = DateTime.Parse(StrDate);
                }
                else
                {
                    dtPicker.Format = DateTimePickerFormat.Custom;
                    // A CustomFormat of one space makes the control draw an empty box while
                    // keeping its date value.
                    dtPicker.CustomFormat = " ";
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Applies the same blank display as the empty-string branch of SetDateFormat. Value is
        /// left unchanged.
        /// </summary>
        public void SetDatePickerNullFormat(DateTimePicker dtPicker)
        {
            try
            {
                dtPicker.Format = DateTimePickerFormat.Custom;
                dtPicker.CustomFormat = " ";
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// Loads the query XML for FormId, sets IsActive to true on selected Row elements, and
        /// saves the file back. With All false it activates the row for QueryId1, and also the row
        /// for QueryId2 when QueryId2 is non-zero; with All true it ignores both ids and activates
        /// rows 1001, 1002, 1004 and 1005. Other rows keep their IsActive value, so call
        /// FunUpdateQueryXmlAllFalse first to start from a state where no row is active.
        /// </summary>
        public void FunUpdateQueryXml(int FormId, int QueryId1, int QueryId2, bool All)
        {
            try
            {
                XDocument loaded = FunPriLoadQueryXml(FormId);

                if (All == false)
                {
                    if (QueryId2 == 0)
                    {
                        // Rows are matched on both the FormId and QueryId attributes. The && stops
                        // after a FormId mismatch, so QueryId is parsed only on rows for this
                        // form. int.Parse throws on a missing or non-integer attribute.
                        var rows1 = from xml2 in loaded.Descendants("Row") where int.Parse(xml2.Attribute("FormId").Value) == FormId && int.Parse(xml2.Attribute("QueryId").Value) == QueryId1 select xml2;
                        // First throws InvalidOperationException when no row matches. The save
                        // comes last, so the file stays unchanged in that case.
                        XElement row1 = rows1.First();
                        // SetAttributeValue stores the boolean as the text "true", and it adds the
                        // attribute if the row lacks one.
                        row1.SetAttributeValue("IsActive", true);
                    }
                    else
                    {
                        var rows1 = from xml2 in loaded.Descendants("Row") where int.Parse(xml2.Attribute("FormId").Value) == FormId && int.Parse(xml2.Attribute("QueryId").Value) == QueryId1 select xml2;
                        var rows2 = from xml2 in loaded.Descendants("Row") where int.Parse(xml2.Attribute("FormId").Value) == FormId && int.Parse(xml2.Attribute("QueryId").Value) == QueryId2 select xml2;
                        XElement row1 = rows1.First();
                        XElement row2 = rows2.First();
                        row1.SetAttributeValue("IsActive", true);
                        row2.SetAttributeValue("IsActive", true);
                    }
                }

                else
                {
                    // The four ids are fixed in the code, and QueryId1 and QueryId2 are not read
                    // on this path. Each query is lazy and runs only when First is called below.
                    var rows1001 = from xml2 in loaded.Descendants("Row") where int.Parse(xml2.Attribute("FormId").Value) == FormId && int.Parse(xml2.Attribute("QueryId").Value) == 1001 select xml2;
                    var rows1002 = from xml2 in loaded.Descendants("Row") where int.Parse(xml2.Attribute("FormId").Value) == FormId && int.Parse(xml2.Attribute("QueryId").Value) == 1002 select xml2;
                    var rows1004 = from xml2 in loaded.Descendants("Row") where int.Parse(xml2.Attribute("FormId").Value) == FormId && int.Parse(xml2.Attribute("QueryId").Value) == 1004 select xml2;
                    var rows1005 = from xml2 in loaded.Descendants("Row") where int.Parse(xml2.Attribute("FormId").Value) == FormId && int.Parse(xml2.Attribute("QueryId").Value) == 1005 select xml2;

                    XElement row1001 = rows1001.First();
                    XElement row1002 = rows1002.First();
                    XElement row1004 = rows1004.First();
                    XElement row1005 = rows1005.First();

                    row1001.SetAttributeValue("IsActive", true);
                    row1002.SetAttributeValue("IsActive", true);
                    row1004.SetAttributeValue("IsActive", true);
                    row1005.SetAttributeValue("IsActive", true);
                }
                // Reached only after every First above has found its row, so a single missing row
                // leaves the file on disk unchanged.
                FunPriSaveQueryXml(loaded, FormId);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Sets IsActive to false on every Row whose FormId equals FormId, then saves. Rows for
        /// other forms in the same file are left as they are. If no row matches, the file is still
        /// rewritten with no change.
        /// </summary>
        public void FunUpdateQueryXmlAllFalse(int FormId)
        {
            try
            {
                XDocument loaded = FunPriLoadQueryXml(FormId);


                var rows = from xml2 in loaded.Descendants("Row") where int.Parse(xml2.Attribute("FormId").Value) == FormId select xml2;
                foreach (XElement el in rows)
                {
                    el.SetAttributeValue("IsActive", false);
                }

                FunPriSaveQueryXml(loaded, FormId);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// The path is RepositoryPath + XmlDataBasePath + FormId + \XML_Query.xml, with no
        /// separator added between the two settings, so together they must supply it. Example: form
        /// 1034 reads &lt;RepositoryPath&gt;&lt;XmlDataBasePath&gt;1034\XML_Query.xml. Each form
        /// has its own folder, and XDocument.Load throws if the file or folder is missing.
        /// </summary>
        public XDocument FunPriLoadQueryXml(int FormId)
        {
            return XDocument.Load(ConfigurationSettings.AppSettings["RepositoryPath"] +
                                                               ConfigurationSettings.AppSettings["XmlDataBasePath"] +
                                                                FormId.ToString() + "\\" + "XML_Query.xml");
        }

        /// <summary>
        /// Overwrites the same path that FunPriLoadQueryXml reads. It only ever returns true,
        /// because a failed save throws from Save instead.
        /// </summary>
        public Boolean FunPriSaveQueryXml(XDocument XDoc, int FormId)
        {
            XDoc.Save(ConfigurationSettings.AppSettings["RepositoryPath"] +
                                                               ConfigurationSettings.AppSettings["XmlDataBasePath"] +
                                                                FormId.ToString() + "\\" + "XML_Query.xml");
            return true;
        }
        /// <summary>
        /// Reports whether the file can be opened for read-write with no sharing at that moment.
        /// Only IOException counts as in use. Other exceptions, such as UnauthorizedAccessException
        /// for a read-only file or missing permission, reach the caller. The finally block closes a
        /// successful stream, so the check itself leaves no lock behind, and the answer can change
        /// as soon as it returns.
        /// </summary>
        public bool IsFileinUse(FileInfo file)
        {
            FileStream stream = null;

            try
            {
                // FileShare.None asks for exclusive access. The open fails if any other handle, in
                // this process or another, has the file open in a way that conflicts.
                stream = file.Open(FileMode.Open, FileAccess.ReadWrite, FileShare.None);
            }
            catch (IOException)
            {
                //the file is unavailable because it is:
                //still being written to
                //or being processed by another thread
                //or does not exist (has already been processed)
                return true;
            }
            finally
            {
                if (stream != null)
                    stream.Close();
            }

            //file is not locked
            return false;
        }
        #endregion
    }
}
