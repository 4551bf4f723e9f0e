/*
 * Reads an XBRL instance XML file and turns each fact that carries a contextRef attribute into a
 * ClsContextRef record holding its local element name, context id and text. FunPubXBRLExcel then
 * writes those records into cells of a template workbook through Excel interop and saves the
 * result to a second path. getDataFromXLS reads a workbook back through OLE DB into a DataSet of
 * three tables. The intended order is FunPubXBRLRendererProcessar first, with its list handed to
 * FunPubXBRLExcel. Every method reports failures in a message box instead of throwing, and the two
 * that return values return null on failure.
 */
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using WebiDEAL.Models;
using Excel = Microsoft.Office.Interop.Excel;

namespace LorriRio
{
    class ClsXBRLRendererProcessar
    {
        /// <summary>
        /// Returns one record per fact in document order, or null after a message box when anything
        /// fails, so callers must check for null before passing the list to FunPubXBRLExcel.
        /// </summary>
        public List<ClsContextRef> FunPubXBRLRendererProcessar(string StrInstancePath)
        {
            List<ClsContextRef> lstClsRBIRenderingMF;
            try
            {
                XDocument ReadInstance = null;
                try
                {
                    // Only FileNotFoundException is handled here; a missing directory or malformed
                    // XML reaches the outer catch, which shows the same message and also returns
                    // null.
                    ReadInstance = XDocument.Load(StrInstancePath);
                }
                catch (FileNotFoundException Ex)
                {
                    MessageBox.Show("Error:-" + Ex.Message + Ex.InnerException, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return null;
                }
                
                // Elements().Elements() yields only the children of the root element, so facts
                // nested deeper are not collected. Children without contextRef, such as context or
                // unit declarations, are skipped.
                IEnumerable<XElement> ReadInstanceXMLNodes = from p in ReadInstance.Elements().Elements() where p.Attribute("contextRef")!=null select p;
                lstClsRBIRenderingMF = new List<ClsContextRef>();
                foreach (XElement _Element in ReadInstanceXMLNodes)
                {
                    ClsContextRef ClsRBIRenderingColl = new ClsContextRef();
                    
                    // LocalName drops the namespace prefix, so the switches in FunPubXBRLExcel
                    // match bare names like "RecordAmount" whatever namespace the fact uses.
                    ClsRBIRenderingColl.PropPubStrPrimaryElement = _Element.Name.LocalName;

                    ClsRBIRenderingColl.PropPubStrContextRef = _Element.Attribute("contextRef").Value;

                    // Value joins all descendant text of the element.
                    ClsRBIRenderingColl.PropPubStrValue = _Element.Value;
                    
                    lstClsRBIRenderingMF.Add(ClsRBIRenderingColl);
                }

                return lstClsRBIRenderingMF;
            }
            catch (Exception Ex)
            {
                MessageBox.Show("Error:-" + Ex.Message + Ex.InnerException, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
        }

        /// <summary>
        /// Opens the template workbook, places each record in a fixed cell, and saves a copy under
        /// the rendered path. The finally block closes the workbook and quits Excel even when an
        /// error was shown.
        /// </summary>
        public void FunPubXBRLExcel(List<ClsContextRef> lstClsRenderingMF)
        {
            Excel.Application excelApp = null;
            Excel.Workbook wb = null;
            try
            {
                excelApp = new Excel.Application();
                // The path is plain string concatenation of RepositoryPath, RendererExcel, the
                // folder "1006\\" and the file name, so the configured values must carry their own
                // trailing separators. The workbook is opened read-write.
                wb = excelApp.Workbooks.Open(ConfigurationSettings.AppSettings["RepositoryPath"] +
                    ConfigurationSettings.AppSettings["RendererExcel"] + "1006\\"
                    + ConfigurationSettings.AppSettings["NRDExcelForRendering"],
                    0, false, 5, "", "", true, Excel.XlPlatform.xlWindows, "\t", false, false, 0, true, null, null);

                Excel.Worksheet worksheet = wb.Sheets["Non-Resident Deposite"] as Excel.Worksheet;
                Excel.Worksheet worksheetGenrlInfo = wb.Sheets["GeneralInfo"] as Excel.Worksheet;
                Excel.Worksheet worksheetSignInfo = wb.Sheets["SignInfo"] as Excel.Worksheet;

                String StrFilePath;
                foreach (ClsContextRef ClsRendering in lstClsRenderingMF)
                {
                    Excel.Range cell;
                    int RowNo = 0;
                    // Takes the text after the last '_' of the context id. Example:
                    // "ctx_TRANSACTIONID12" gives "TRANSACTIONID12"; its first 13 characters are
                    // "TRANSACTIONID" and the rest gives RowNo 12, written to sheet row 15. A
                    // non-numeric tail makes Convert.ToInt32 throw, and the outer catch then
                    // aborts the whole render without saving.
                    String ContextLastWord = ClsRendering.PropPubStrContextRef.Split('_').Last();
                    String LastWord = "";
                    // A tail of 13 characters or fewer leaves LastWord empty, so even a bare
                    // "TRANSACTIONID" is handled by the else branch as a general fact.
                    if (ContextLastWord.Length > 13)
                    {
                        LastWord = ContextLastWord.Substring(0, 13);
                        RowNo = Convert.ToInt32(ContextLastWord.Substring(13, ContextLastWord.Length - 13));
                    }
                    if ("TRANSACTIONID" == LastWord)
                    {
                        switch (ClsRendering.PropPubStrPrimaryElement)
                        {
                            case "NonResidentDepositCodeScheme":
                                cell = (Excel.Range)worksheet.Cells[RowNo + 3, "A"];
                                cell.Value2 = ClsRendering.PropPubStrValue;
                                break;
                            case "AccountType":
                                cell = (Excel.Range)worksheet.Cells[RowNo + 3, "B"];
                                cell.Value2 = ClsRendering.PropPubStrValue;
                                break;
                            case "OriginalMaturity":
                                cell = (Excel.Range)worksheet.Cells[RowNo + 3, "C"];
                                cell.Value2 = ClsRendering.PropPubStrValue;
                                break;
                            case "RemainingMaturity":
                                cell = (Excel.Range)worksheet.Cells[RowNo + 3, "D"];
                                cell.Value2 = ClsRendering.PropPubStrValue;
                                break;
                            case "CountrySWIFTCode":
                                cell = (Excel.Range)worksheet.Cells[RowNo + 3, "E"];
                                cell.Value2 = ClsRendering.PropPubStrValue;
                                break;
                            case "AccountCurrencySWIFTCode":
                                cell = (Excel.Range)worksheet.Cells[RowNo + 3, "F"];
                                cell.Value2 = ClsRendering.PropPubStrValue;
                                break;
                            case "RecordTypeCode":
                                cell = (Excel.Range)worksheet.Cells[RowNo + 3, "G"];
                                cell.Value2 = ClsRendering.PropPubStrValue;
                                break;
                            case "RecordAmount":
                                cell = (Excel.Range)worksheet.Cells[RowNo + 3, "H"];
                                cell.Value2 = ClsRendering.PropPubStrValue;
                                break;
                            case "ReportingPeriodOfStockAndFlows":
                                cell = (Excel.Range)worksheet.Cells[RowNo + 3, "I"];
                                cell.Value2 = ClsRendering.PropPubStrValue;
                                break;
                        }
                    }
                    else
                    {
                        // Facts that are not transaction rows go to column B of fixed rows: rows 3
                        // to 8 of GeneralInfo or rows 3 to 6 of SignInfo. Names not listed here
                        // are dropped silently.
                        switch (ClsRendering.PropPubStrPrimaryElement)
                        {
                            case "NameOfReportingInstitution":
                                cell = (Excel.Range)worksheetGenrlInfo.Cells[3, "B"];
                                cell.Value2 = ClsRendering.PropPubStrValue;
                                break;
                            case "DateOfReport":
                                cell = (Excel.Range)worksheetGenrlInfo.Cells[4, "B"];
                                cell.Value2 = ClsRendering.PropPubStrValue;
                                break;
                            case "ValidationStatus":
                                cell = (Excel.Range)worksheetGenrlInfo.Cells[5, "B"];
                                cell.Value2 = ClsRendering.PropPubStrValue;
                                break;
                            case "BankCode":
                                cell = (Excel.Range)worksheetGenrlInfo.Cells[6, "B"];
                                cell.Value2 = ClsRendering.PropPubStrValue;
                                break;
                            case "ReportStatus":
                                cell = (Excel.Range)worksheetGenrlInfo.Cells[7, "B"];
                                cell.Value2 = ClsRendering.PropPubStrValue;
                                break;
                            case "ReportForTheYearEnded":
                                cell = (Excel.Range)worksheetGenrlInfo.Cells[8, "B"];
                                cell.Value2 = ClsRendering.PropPubStrValue;
                                break;
                            case "NameOfSignatory":
                                cell = (Excel.Range)worksheetSignInfo.Cells[3, "B"];
                                cell.Value2 = ClsRendering.PropPubStrValue;
                                break;
                            case "DesignationOfSignatory":
                                cell = (Excel.Range)worksheetSignInfo.Cells[4, "B"];
                                cell.Value2 = ClsRendering.PropPubStrValue;
                                break;
                            case "PlaceOfSignature":
                                cell = (Excel.Range)worksheetSignInfo.Cells[5, "B"];
                                cell.Value2 = ClsRendering.PropPubStrValue;
                                break;
                            case "DateOfDocumentAuthorisation":
                                cell = (Excel.Range)worksheetSignInfo.Cells[6, "B"];
                                cell.Value2 = ClsRendering.PropPubStrValue;
                                break;
                        }

                    }
                }
                // The output path uses the same concatenation pattern as the template path but
                // different config keys, so the template is not overwritten.
                StrFilePath = ConfigurationSettings.AppSettings["RepositoryPath"] + ConfigurationSettings.AppSettings["RenderedInstPath"] + "1006\\"
                    + ConfigurationSettings.AppSettings["RenderedFileName"];
                // Any earlier rendered file is removed first so that SaveAs does not meet an
                // existing file at that path.
                if (File.Exists(StrFilePath))
                {
                    File.Delete(StrFilePath);

                }
                wb.SaveAs(StrFilePath, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Excel.XlSaveAsAccessMode.xlNoChange, Type.Missing, false, Type.Missing, Type.Missing, Type.Missing);
                MessageBox.Show("Instance got render successfully", "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);

            }
            catch (Exception Ex)
            {
                MessageBox.Show("Error:-" + Ex.Message + Ex.InnerException, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Closing without saving leaves the template file unchanged; the filled values
                // persist only through the SaveAs copy.
                if (wb != null)
                    wb.Close(false, Type.Missing, Type.Missing);
                if (excelApp != null)
                {
                    excelApp.Quit();
                    // Only the application wrapper is released explicitly; GC.Collect prompts
                    // collection of the workbook, sheet and range wrappers created in the loop.
                    System.Runtime.InteropServices.Marshal.FinalReleaseComObject(excelApp);
                }

                GC.Collect();
            }

        }


        /// <summary>
        /// Returns a DataSet whose tables are named "0", "1" and "2" in query order: deposit rows,
        /// general info and signatory info. On any failure it shows a message and returns null.
        /// </summary>
        public DataSet getDataFromXLS(string strFilePath)
        {
            
            List<String> lstStrQuery = new List<String>();
            // With HDR=Yes the first row of each range is read as column headers: row 3 on the
            // deposit sheet and row 2 on the other two. Only columns A to H of the deposit sheet
            // are read.
            lstStrQuery.Add("SELECT * FROM [Non-Resident Deposit$A3:H38000]");
            lstStrQuery.Add("SELECT * FROM [GeneralInfo$A2:B8]");
            lstStrQuery.Add("SELECT * FROM [SignInfo$A2:B6]");
            System.Data.OleDb.OleDbConnection dbconn = null;
            try
            {
                String connectionString = "";
                String _extension = Path.GetExtension(strFilePath);
                // Only an extension of exactly .xls, in any case, uses the Jet 4.0 provider; every
                // other extension, including none, uses ACE 12.0. IMEX=1 reads mixed-type columns
                // as text.
                if (_extension.ToUpper() == ".XLS")
                    connectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + strFilePath + ";Extended Properties= 'Excel 8.0;HDR=Yes;IMEX=1'";
                else
                    connectionString = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + strFilePath + ";Extended Properties= 'Excel 8.0;HDR=Yes;IMEX=1'";
                dbconn = new System.Data.OleDb.OleDbConnection(connectionString);
                dbconn.Open();

                DataSet dsExcelFileData = new DataSet();
                Int32 nSheet = 0;

                foreach (String strQuery in lstStrQuery)
                {
                    System.Data.OleDb.OleDbCommand dbCmd = new System.Data.OleDb.OleDbCommand(strQuery, dbconn);
                    System.Data.OleDb.OleDbDataAdapter adapt1 = new System.Data.OleDb.OleDbDataAdapter();
                    adapt1.SelectCommand = dbCmd;
                    // Fill creates a table named after the counter, which is why the tables are
                    // named "0", "1" and "2" rather than after the sheets.
                    adapt1.Fill(dsExcelFileData, nSheet.ToString());
                    nSheet = nSheet + 1;
                }
                 
                // The connection is closed before returning, and finally disposes it on the error
                // path as well.
                dbconn.Close();
                return dsExcelFileData;
            }
            catch (Exception Ex)
            {
                MessageBox.Show("Error:-" + Ex.Message + Ex.InnerException, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
            finally
            {
                if (dbconn != null)
                    dbconn.Dispose();
            }
        }
     }
}
