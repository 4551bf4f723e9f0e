/*
 * Builds one XBRL instance for the return picked in cbReturn. The Generate click checks the
 * inputs, saves the bank and signatory details and starts BGWorker; its DoWork does the rest on a
 * worker thread. For a non-nil filing, DoWork loads each configured sheet of the uploaded workbook
 * into MySQL and runs the stored procedures that check it, stopping or asking the user when
 * exception, error or warning rows come back. It then runs the return's extraction queries, writes
 * their rows and the header parameters to Staging.xml, and writes, validates and renders the
 * instance, recording each stage through ClsInstanceLog calls keyed by FormId and the DTC taken
 * when the run's log row is inserted. The combo handlers keep the shared fields FormId,
 * ReturnName, ISNillReporting, bankCategories and ReportingType in step with the screen, and
 * DoWork reads those fields and the controls directly.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Xml;
using System.IO;
using System.Diagnostics;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using WebiDEAL.Models;
using MySql.Data.MySqlClient;
using System.Runtime.InteropServices;
using FormProc.Models;
using FormMasterUpload;
using System.Xml.Xsl;
using System.IO.Compression;
using System.Drawing;
using System.Configuration;
using System.Data.OleDb;
using System.Data.Common;

namespace LorriRio
{
    public partial class FrmCreateInstance : Form
    {
        /// <summary>
        /// Return definition loaded for FormId just before the instance is written.
        /// GenerateInstance reads its name, namespaces, schema href and version, and the XBRL
        /// validation call reuses its href.
        /// </summary>
        WebiDEAL.Models.ClsReturn objReturn;

        /// <summary>
        /// FormId starts at 1009 and is replaced by the selected return's Id in
        /// cbReturn_SelectedIndexChanged. It picks the branches for audit date, quarter-end check,
        /// start date, return code and rendering, and names the per-return instance folder. DTC and
        /// ReportingDate are copied in DoWork from the inserted log row, and every later status
        /// update for the run passes them.
        /// </summary>
        private int FormId = 1009; DateTime DTC = new DateTime(); DateTime ReportingDate = new DateTime();
        /// <summary>
        /// ISNillReporting holds the strings "false" or "true", not a bool. Every check in this
        /// class compares it with "false", so "true" (Nil Reporting = Yes) skips the upload checks,
        /// the Excel loading and the extraction queries. bankCategories feeds the code 5010
        /// parameter, and InstFileName receives the name returned by GenerateInstance.
        /// </summary>
        string ExcelTemplateName = string.Empty, UserId = string.Empty, filepath = string.Empty, InstFileName, TypeofFiling = "", ReportStatus = "",
          ISNillReporting = "", bankCategories = "";
        /// <summary>
        /// Bank details reread from the database right before generation, after the click handler
        /// has saved the text boxes through FunPubUpdate.
        /// </summary>
        ClsBankDetailModel ObjBankDetailMod;
        bool IsEncryption = false;
        string ReturnVersion = "";
        /// <summary>
        /// Set to "0" on load and by cbReportStatus_SelectedIndexChanged; only that handler can set
        /// "1", when the status index is neither 0 nor 1.
        /// </summary>
        string isRevised = "0";
        /// <summary>
        /// Filled by cbReportSma2type_SelectedIndexChanged with "SMA2", "Formation of JLF" or
        /// "Both". It is sent under code 5006 only when FormId is 1010, in place of the nil
        /// reporting flag.
        /// </summary>
        string ReportingType = "";
        string ReturnName = "";
        /// <summary>
        /// Win32 call that writes the id of the process owning a window into lpdwProcessId.
        /// ExcelKiller uses it to find the Excel process behind an Interop Application.
        /// </summary>
        [DllImport("user32.dll")]
        static extern uint GetWindowThreadProcessId(IntPtr hWnd, out uint lpdwProcessId);

        #region Methods

        public FrmCreateInstance()
        {
            InitializeComponent();
            // ReportProgress throws InvalidOperationException unless WorkerReportsProgress is
            // true. Both DoWork handlers report progress, so these flags must be set before either
            // worker runs.
            BGWorker.WorkerReportsProgress = true;
            BGWorker.WorkerSupportsCancellation = true;
            BGWorkerValidate.WorkerReportsProgress = true;
            BGWorkerValidate.WorkerSupportsCancellation = true;
        }

        #region Generate Instance controls

        private void BtnUpload_Click(object sender, EventArgs e)
        {
            // Three filter entries are offered, but the extension check below decides which file
            // is kept.
            openFileDialog1.Filter = "Excel Files(.xlsx)|*.xlsx|Excel Files(.xls)|*.xls| Excel Files(*.xlsm)|*.xlsm";
            openFileDialog1.FileName = "";
            // Cancelling the dialog leaves any earlier path in txtUploadFile untouched.
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                string Extension = Path.GetExtension(openFileDialog1.FileName);
                // Only .xls and .xlsx pass, compared upper-cased so letter case does not matter.
                // Any other extension shows an error, clears the path and returns, so the Generate
                // click then reports that no file was given.
                if (Extension.ToUpper() == ".XLS")
                {

                }
                else if (Extension.ToUpper() == ".XLSX")
                {

                }
                else
                {
                    MessageBox.Show("Please Upload Valid Excel File", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    txtUploadFile.Text = "";
                    return;
                }

                // The full path goes into the read-only text box; fn_ValidateExcel and
                // fn_DumpDataInMySql both open the file from this text.
                txtUploadFile.Text = openFileDialog1.FileName;
            }

        }

        /// <summary>
        /// Checks that every sheet name configured in configuration_m for ReturnName exists in the
        /// uploaded workbook, and returns false after listing the absent names. Example: configured
        /// sheets A, B and C against a workbook holding A and C give Count 2, not 3, so the message
        /// lists B. Names are matched exactly and case-sensitively. The workbook is opened through
        /// Excel Interop, so Excel must be installed.
        /// </summary>
        bool fn_ValidateExcel()
        {
            bool retBool = true;
            DataTable DT = new DataTable();

            // Declared outside the try so the finally block can close and release whatever was
            // opened, even when opening fails part way.
            Microsoft.Office.Interop.Excel.Application excelApp = null;
            Microsoft.Office.Interop.Excel.Workbook excelWorkBook = null;

            try
            {
                string strMySqlCon = null; MySqlConnection MySqlCon;
                System.Text.StringBuilder sb = new System.Text.StringBuilder();

                strMySqlCon = System.Configuration.ConfigurationManager.AppSettings["MySqlConnStr"];
                MySqlCon = new MySqlConnection(strMySqlCon);
                try
                {
                    MySqlCon.Open();
                    // Distinct sheet names for this return. An empty result requires no sheet, so
                    // Count 0 equals 0 rows and the check passes.
                    MySqlCommand MySqlCmd = new MySqlCommand("SELECT  distinct(ExcelSheetName) FROM configuration_m  where ExcelName=@ExcelName;", MySqlCon);
                    MySqlCmd.Parameters.AddWithValue("@ExcelName", ReturnName);
                    MySqlDataAdapter DA = new MySqlDataAdapter(MySqlCmd);
                    DA.Fill(DT);
                    MySqlCon.Close();

                    excelApp = new Microsoft.Office.Interop.Excel.Application();
                    excelWorkBook = excelApp.Workbooks.Open(txtUploadFile.Text, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                    Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);

                    string[] strSheetNames = new string[excelWorkBook.Worksheets.Count];
                    int intSheetIndex = 0;
                    foreach (Microsoft.Office.Interop.Excel.Worksheet sheet in excelWorkBook.Worksheets)
                    {
                        strSheetNames[intSheetIndex] = sheet.Name;
                        intSheetIndex++;
                    }


                    int Count = 0;
                    foreach (DataRow dr in DT.Rows)
                    {
                        if (strSheetNames.Contains(dr[0].ToString())) { Count = Count + 1; }
                        else
                        {
                            sb.Append("\n" + dr[0].ToString());

                        }
                    }
                    if (!(Count == DT.Rows.Count))
                    {
                        retBool = false;
                        MessageBox.Show("Following sheet(s) are mandatory in source excel" + sb.ToString());
                    }
                }
                catch (Exception ex)
                {
                    // A failure in the query or in opening the workbook is shown and turned into a
                    // false result rather than thrown, so the click handler simply stops.
                    retBool = false;
                    MessageBox.Show("Can not open connection EXCEL. " + ex.ToString());

                }
            }
            catch (Exception ex)
            {

                throw ex;
            }
            finally
            {
                // Cleanup runs on every path. The workbook is closed without saving, the Excel
                // process started here is killed, and both COM references are released.
                if (excelWorkBook != null)
                {
                    excelWorkBook.Close(false, Type.Missing, Type.Missing);
                    Marshal.ReleaseComObject(excelWorkBook);
                    excelWorkBook = null;
                }
                if (excelApp != null)
                {
                    // The kill must come before ReleaseComObject, because ExcelKiller reads the
                    // window handle through excelApp, and a released wrapper can no longer be
                    // called.
                    ExcelKiller(excelApp);
                }
                if (excelApp != null)
                {
                    Marshal.ReleaseComObject(excelApp);
                    excelApp = null;
                }
                // Lets the collector reclaim COM wrappers still held, such as those for the sheets
                // enumerated above.
                GC.Collect();
            }
            return retBool;
        }

        /// <summary>
        /// Ends the Excel process behind eobj. The application's window handle is mapped to its
        /// owning process id, and only the process named Excel with that id is killed, so other
        /// Excel processes on the machine keep running.
        /// </summary>
        void ExcelKiller(Microsoft.Office.Interop.Excel.Application eobj)
        {
            int excelHWND = eobj.Application.Hwnd;

            uint processID;
            GetWindowThreadProcessId((IntPtr)excelHWND, out processID);
            Process[] procs = Process.GetProcessesByName("Excel");
            foreach (Process p in procs)
            {
                if (p.Id == processID)
                    p.Kill();
            }
        }

        /// <summary>
        /// Reads a formula log XML whose root is FormulaLog and returns one ClsFormulaLog per child
        /// whose FormulaStatus attribute is "False". The RowNo-th value of each attribute list is
        /// paired with the RowNo-th failing child, so each such child must carry FormulaId,
        /// FormulaStatus, ErrorDesc, FormulaType, FormulaDesc and FormulaDescWithValue. A child
        /// with no FormulaStatus attribute makes the Where clause throw a NullReferenceException.
        /// </summary>
        private List<ClsFormulaLog> FunPubGetErrorList(string ErrorXmlPath)
        {
            List<ClsFormulaLog> RetList = new List<ClsFormulaLog>();
            XDocument xmlListDoc = XDocument.Load(ErrorXmlPath);
            var ErrorList = from a in xmlListDoc.Element("FormulaLog").Elements()
                            where a.Attribute("FormulaStatus").Value == "False"
                            select a;

            for (int RowNo = 0; RowNo < ErrorList.Count(); RowNo++)
            {
                ClsFormulaLog newLog = new ClsFormulaLog();
                newLog.PropPubStrRuleID = ErrorList.Attributes("FormulaId").ToList()[RowNo].Value;
                newLog.PropPubBlnStatus = Convert.ToBoolean(ErrorList.Attributes("FormulaStatus").ToList()[RowNo].Value);
                newLog.PropPubStrErrorDesc = ErrorList.Attributes("ErrorDesc").ToList()[RowNo].Value;
                newLog.PropPubStrType = ErrorList.Attributes("FormulaType").ToList()[RowNo].Value;
                newLog.PropPubStrFormula = ErrorList.Attributes("FormulaDesc").ToList()[RowNo].Value;
                newLog.PropPubStrFormulaWithValue = ErrorList.Attributes("FormulaDescWithValue").ToList()[RowNo].Value;
                RetList.Add(newLog);
            }
            return RetList;
        }

        /// <summary>
        /// Builds the instance XML for the return, writes it to the form's instance folder and
        /// returns its file name. Before writing, it deletes each file in that folder whose date
        /// piece equals the reporting date, except the one named WarningFileName. DoWork passes the
        /// warning file name when the run continues with warnings, and an empty string otherwise.
        /// </summary>
        private string GenerateInstance(WebiDEAL.Models.ClsReturn objReturn, DateTime DTC, DateTime ReportingDate, ClsBankDetailModel ObjClsBankDetailModel, string WarningFileName)
        {
            string Directory = "";
            string InstanceFileName = "";

            ClsCreateInstance newInstance = new ClsCreateInstance();
            // Records status 4 against the run's log row before the document is built; DTC
            // identifies the row inserted at the start of DoWork.
            new WebiDEAL.Models.ClsInstanceLog().FunPubUpdateStatus(4, FormId, DTC, null);
            newInstance.PropPubDTAsOfDate = ReportingDate;
            newInstance.PropPubStrBankCode = ObjClsBankDetailModel.PropPubStrBankCode;
            newInstance.PropPubStrBankName = ObjClsBankDetailModel.PropPubStrBankName;
            newInstance.PropPubStrInstanceNameSpace = objReturn.PropPubStrInstanceNameSpace;
            newInstance.PropPubIntReturnId = FormId;
            newInstance.PropPubStrSchemaRef = objReturn.PropPubStrHref;
            newInstance.PropPubStrTaxonomyNameSpace = objReturn.PropPubStrTaxonomyNameSpace;
            newInstance.PropPubStrVersion = objReturn.PropPubStrVersion;
            // The document comes back as a list of text pieces, which are written one after
            // another with no separators.
            List<string> lstofInstance = newInstance.FunPubCreateInstanceDoc();

            // Parts are joined with '_': return name, bank code, reporting date as dd-MMM-yyyy,
            // then the creation time. A return named R and bank code 123 give
            // R_123_<dd-MMM-yyyy>_<dd-MM-yy>_<hh-mm-ss>_Instance.xml, so the date is the third
            // piece in the splits below. The hh pattern is the 12-hour clock.
            InstanceFileName = objReturn.PropPubStrName + "_" + newInstance.PropPubStrBankCode + "_" + ReportingDate.ToString("dd-MMM-yyyy") + "_" + DateTime.Now.ToString("dd-MM-yy_hh-mm-ss_") + "Instance.xml";

            // RepositoryPath and InstancePath are concatenated as written, so the settings must
            // carry their own separators. The form id then adds one folder per return.
            Directory = System.Configuration.ConfigurationSettings.AppSettings["RepositoryPath"] + System.Configuration.ConfigurationSettings.AppSettings["InstancePath"] +
                 FormId.ToString() + "\\";
            if (!System.IO.Directory.Exists(Directory))
            {
                System.IO.Directory.CreateDirectory(Directory);
            }

            // To Delete Old same Period instance
            var InstFiles = System.IO.Directory.GetFiles(Directory);
            foreach (string file
                in InstFiles)
            {
                // A file with fewer than three '_'-separated pieces has no date piece and is left
                // alone.
                if (file.Split('_').Count() < 3)
                    continue;
                else
                {
                    string strDate = file.Split('_')[2];
                    if (strDate == ReportingDate.ToString("dd-MMM-yyyy"))
                    {
                        // Comparing the bare file name spares the warning file written earlier in
                        // this run, which carries the same date piece.
                        if (WarningFileName != Path.GetFileName(file))
                            System.IO.File.Delete(file);
                    }
                    // This runs for every file with a date piece, matching or not, and always
                    // passes the current run's reporting date and DTC.
                    new ClsInstanceLog().FunPubDeleteRecord(FormId.ToString(), ReportingDate, DTC);
                }
            }

            // StreamWriter creates the file, or overwrites one with the same name.
            StreamWriter xmlTextWriter = new StreamWriter(Directory + InstanceFileName);
            foreach (string InstanceLine in lstofInstance)
            {
                xmlTextWriter.Write(InstanceLine);
            }
            xmlTextWriter.Close();
            return InstanceFileName;
        }

        /// <summary>
        /// Adds an equality test on RptDtClmnName to a source query, with the date written as a
        /// quoted dd-MMM-yyyy literal. A null or blank column name returns the query unchanged.
        /// Without WHERE, the predicate goes before GROUP BY or ORDER BY, or at the end. Example:
        /// "SELECT a, SUM(b) FROM t GROUP BY a" with column D gives "SELECT a, SUM(b) FROM t  WHERE
        /// D='&lt;date&gt;' GROUP BY  a"; SQL ignores the doubled spaces.
        /// </summary>
        string FunPriAddDateFilter(string strQuery, DateTime DTFilerDate, string RptDtClmnName)
        {
            if (RptDtClmnName == null || RptDtClmnName.Trim() == string.Empty)
            {
                return strQuery;
            }
            else
            {
                string FilterPredicats = RptDtClmnName + "='" + DTFilerDate.ToString("dd-MMM-yyyy") + "'";

                if (strQuery.Contains("WHERE"))
                {
                    // The query's own condition, from the first "WHERE" up to a GROUP BY or ORDER
                    // BY, is put in brackets, so that an OR in it stays under the predicate.
                    // Contains is case-sensitive, so a lower-case "where" falls through to the
                    // branches below. Example: "SELECT * FROM t WHERE x=1 OR y=2" becomes
                    // "SELECT * FROM t WHERE RptDt='<date>' and ( x=1 OR y=2)".
                    int intWhere = strQuery.IndexOf("WHERE") + "WHERE".Length;
                    // IndexOf gives -1 for an absent clause, and those are filtered out. The query
                    // length is always a candidate, so Min picks the first GROUP BY or ORDER BY
                    // after WHERE, or the end of the query.
                    int intEnd = new[] { strQuery.IndexOf("GROUP BY", intWhere), strQuery.IndexOf("ORDER BY", intWhere), strQuery.Length }.Where(i => i >= 0).Min();
                    return strQuery.Substring(0, intWhere) + " " + FilterPredicats + " and (" + strQuery.Substring(intWhere, intEnd - intWhere) + ")" + strQuery.Substring(intEnd);
                }
                else
                {
                    string[] SplittedQuery = new string[] { strQuery, "" };
                    if (strQuery.Contains("GROUP BY"))
                    {
                        // Split yields the text before and after the keyword, and the keyword is
                        // written back after the predicate.
                        SplittedQuery = strQuery.Split(new String[] { "GROUP BY" }.ToList().ToArray(), StringSplitOptions.RemoveEmptyEntries);
                        return SplittedQuery[0] + " WHERE " + FilterPredicats + " GROUP BY " + SplittedQuery[1];
                    }
                    else if (strQuery.Contains("ORDER BY"))
                    {
                        SplittedQuery = strQuery.Split(new String[] { "ORDER BY" }.ToList().ToArray(), StringSplitOptions.RemoveEmptyEntries);
                        return SplittedQuery[0] + " WHERE " + FilterPredicats + " ORDER BY " + SplittedQuery[1];
                    }
                    else
                    {
                        // With no clause keyword, the second element is the empty string, so the
                        // predicate simply ends the query.
                        return SplittedQuery[0] + " WHERE " + FilterPredicats + SplittedQuery[1];
                    }
                }
            }
        }

        /// <summary>
        /// Runs the input checks in a fixed order and shows the first failure. Only when all pass
        /// does it save the bank and signatory details and start BGWorker. Most failures end by
        /// falling out of an else-if chain rather than by returning, so a new check has to sit
        /// inside the chain to block the start.
        /// </summary>
        private void btnGenerateInstance_Click(object sender, EventArgs e)
        {
            // A click while a run is still busy is ignored.
            if (BGWorker.IsBusy)
            {
                return;
            }
            // With Nil Reporting = No, a file must be chosen and must hold every configured sheet.
            // With Yes, these checks and the Excel steps in DoWork are skipped.
            if (ISNillReporting == "false")
            {
                if (txtUploadFile.Text.Trim() == "")
                {
                    MessageBox.Show("Please upload valid input file", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                bool checksheets = fn_ValidateExcel();

                if (checksheets == false)
                {
                    return;
                }
            }
            // Bank name, code, address and return version are checked in that order, and only the
            // first empty one is reported.
            if (txtBankName.Text.Trim() == "")
            {
                MessageBox.Show("Please enter bank name", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (txtBankCode.Text.Trim() == "")
            {
                MessageBox.Show("Please enter bank code", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (txtBankAddress.Text.Trim() == "")
            {
                MessageBox.Show("Please enter Bank Address", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (txtReturnVersion.Text.Trim() == "")
            {
                MessageBox.Show("Please enter Return Version", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                if (FormId == 1009)
                {
                    if (dtpDateOfAudit.Value.ToString() == "")
                    {
                        MessageBox.Show("Please select Date of Audit", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    // Index 0 is "Audited". For an audited 1009 return, the audit date may not be
                    // before the period end. Only the date parts are compared, so the same day
                    // passes.
                    if (cbReportStatus.SelectedIndex == 0)
                    {
                        if (new DateTime(dtpDateOfAudit.Value.Year, dtpDateOfAudit.Value.Month, dtpDateOfAudit.Value.Day) < new DateTime(dtpReportPeriodEndDate.Value.Year, dtpReportPeriodEndDate.Value.Month, dtpReportPeriodEndDate.Value.Day))
                        {
                            MessageBox.Show("Date of Audit should be greater than Reporting Date.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                    }
                }
                if (txtASName.Text.Trim() == "")
                {
                    MessageBox.Show("Please enter Authorised Signatory Name", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (txtDesignation.Text.Trim() == "")
                {
                    MessageBox.Show("Please enter Designation", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (txtMobileNo.Text.Trim() == "")
                {
                    MessageBox.Show("Please enter Mobile No", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (txtLandlineNo.Text.Trim() == "")
                {
                    MessageBox.Show("Please enter Landline No", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    // Accepts one or more digits and nothing else. The boxes' MaxLength of 10 for
                    // mobile and 15 for landline bounds the length, so no length check is made
                    // here. The e-mail address is only checked for being non-empty.
                    System.Text.RegularExpressions.Regex rg = new System.Text.RegularExpressions.Regex("^[0-9]+$");
                    if (!rg.IsMatch(txtMobileNo.Text.Trim()))
                    {
                        MessageBox.Show("Please enter Valid Mobile No", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else if (!rg.IsMatch(txtLandlineNo.Text.Trim()))
                    {
                        MessageBox.Show("Please enter Valid Landline No", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else if (txtEmailId.Text.Trim() == "")
                    {
                        MessageBox.Show("Please enter Email Id", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        // Load always sets an index on this combo, so SelectedItem is "Audited" or
                        // "Un-Audited". DoWork sends the audit date only for "Audited".
                        ReportStatus = cbReportStatus.SelectedItem.ToString();
                        ReturnVersion = txtReturnVersion.Text;
                        if (FormId == 1009)
                        {
                            // Only quarter-end months pass for 1009. Months 3, 6, 9 and 12 leave
                            // no remainder, while month 5 leaves 2 and is rejected.
                            if (((dtpReportPeriodEndDate.Value.Month % 3) > 0))
                            {
                                MessageBox.Show("Please select valid Report For the Period Ended", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }
                        }
                        // The comparison includes the time of day, so today passes only if the
                        // picker's time is not later than now. The next check requires the day to
                        // equal DaysInMonth: in a 30-day month only day 30 passes, and February
                        // needs 28 or 29 depending on the year.
                        if (dtpReportPeriodEndDate.Value > DateTime.Now)
                        {
                            MessageBox.Show("Report For the Period Ended can't be greater than Current Date", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else if ((dtpReportPeriodEndDate.Value.Day < DateTime.DaysInMonth(dtpReportPeriodEndDate.Value.Year, dtpReportPeriodEndDate.Value.Month)))
                        {
                            MessageBox.Show("Report For the Period Ended should be the last date of reporting month", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else
                        {
                            // Checking Same Period Instance
                            string Directory = System.Configuration.ConfigurationSettings.AppSettings["RepositoryPath"] + System.Configuration.ConfigurationSettings.AppSettings["InstancePath"] +
                            FormId.ToString() + "\\";
                            if (!System.IO.Directory.Exists(Directory))
                            {
                                System.IO.Directory.CreateDirectory(Directory);
                            }

                            // Looks for an earlier instance of this period by the same third '_'
                            // piece that GenerateInstance uses. The first match asks once: No
                            // cancels the run, and Yes stops the scan. Files matched here are
                            // deleted later by GenerateInstance.
                            var InstFiles = System.IO.Directory.GetFiles(Directory);
                            foreach (string file
                                in InstFiles)
                            {
                                if (file.Split('_').Count() < 3)
                                    continue;
                                else
                                {
                                    string strDate = file.Split('_')[2];
                                    if (strDate == dtpReportPeriodEndDate.Value.ToString("dd-MMM-yyyy"))
                                    {
                                        if (DialogResult.No == MessageBox.Show("Instance is already created for current Reporting Month." +
                                            "Do you want to create a new instance?", "Info", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                                            return;
                                        else break;
                                    }
                                }
                            }

                            // Bank and signatory details are saved before the worker starts.
                            // DoWork rereads the bank details from the database, so what is typed
                            // here is what reaches the instance.
                            ClsBankDetailModel objBankDetailModel = new ClsBankDetailModel();
                            objBankDetailModel.PropPubStrBankCode = txtBankCode.Text;
                            objBankDetailModel.PropPubStrBankName = txtBankName.Text;
                            objBankDetailModel.PropPubStrBankAddress = txtBankAddress.Text;
                            objBankDetailModel.FunPubUpdate();

                            ClsSignInfo objSignInfo = new ClsSignInfo();
                            objSignInfo.Name = txtASName.Text;
                            objSignInfo.Designation = txtDesignation.Text;
                            objSignInfo.LandlineNo = txtLandlineNo.Text;
                            objSignInfo.MobileNo = txtMobileNo.Text;
                            objSignInfo.EmailId = txtEmailId.Text;
                            // Stored against the logged-in user, the same key that load uses to
                            // prefill these boxes.
                            objSignInfo.FunPubUpdate(FrmLogin.UserId);

                            // The worker reads the text boxes, pickers and fields such as FormId
                            // and ISNillReporting directly, so they should not change while it
                            // runs. The IsBusy guard above blocks a second start.
                            BGWorker.RunWorkerAsync();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills the screen from settings and the database. Several combo index assignments raise
        /// SelectedIndexChanged, and those handlers set shared fields: binding cbReturn sets FormId
        /// and ReturnName, cbCategoriesOfBank sets bankCategories, cbReportSma2type sets
        /// ReportingType, and cbNillReporting sets ISNillReporting.
        /// </summary>
        private void FrmCreateInstance_Load(object sender, EventArgs e)
        {
            // First throws InvalidOperationException when no user has the login id from FrmLogin,
            // so the form cannot load without a matching user record.
            ClsUserModel LoggedInUser = new WebiDEAL.Models.ClsUserModel().FunPubEnLiSelectUser().Where(dr => dr.PropPubStrLoginId == FrmLogin.UserId).First();

            var ReturnList = new WebiDEAL.Models.ClsReturn().FunPubSelectAll();

            var ReturnData = ReturnList.Select(oneData => new { Value = oneData.PropPubIntId, Text = oneData.PropPubStrName })
                                                                                 .ToList();

            // ValueMember and DisplayMember are set before DataSource. When binding selects the
            // first return, the handler then reads the Id as SelectedValue and the name as Text.
            this.cbReturn.ValueMember = "Value";
            this.cbReturn.DisplayMember = "Text";
            this.cbReturn.DataSource = ReturnData;

            // A question id above zero means a hint question is already set, so the link to set
            // one is hidden.
            if (LoggedInUser.PropPubIntQuestionId > 0)
            {
                LlSetQuestion.Visible = false;
            }

            // This is overwritten when a return is selected, from GALVOVELVersion or CRILCVersion.
            txtReturnVersion.Text = ConfigurationSettings.AppSettings["GALVOVELVersion"];
            if (System.Configuration.ConfigurationSettings.AppSettings["TypeofFiling"] == "Final")
            {
                isRevised = "0";
            }
            else
            {
                isRevised = "0";
            }
            // The setting must equal the item text exactly. Any other or absent value selects
            // index 2, "Both", which also sets ReportingType through the combo's handler.
            if (System.Configuration.ConfigurationSettings.AppSettings["isSMA2JLE"] == "SMA2")
            {
                cbReportSma2type.SelectedIndex = 0;
            }
            else if (System.Configuration.ConfigurationSettings.AppSettings["isSMA2JLE"] == "Formation of JLF")
            {
                cbReportSma2type.SelectedIndex = 1;
            }
            else
            {
                cbReportSma2type.SelectedIndex = 2;
            }

            // Only "Audited" selects index 0; any other value, or none, gives "Un-Audited". The
            // selection raises cbReportStatus_SelectedIndexChanged_1, which shows the audit date
            // only when FormId is already 1009.
            if (System.Configuration.ConfigurationSettings.AppSettings["ReportStatus"] == "Audited")
            {
                cbReportStatus.SelectedIndex = 0;
            }
            else
            {
                cbReportStatus.SelectedIndex = 1;
            }
            // Only "No" selects index 0. An absent setting counts as Yes, which makes
            // ISNillReporting "true" and skips the upload checks.
            if (System.Configuration.ConfigurationSettings.AppSettings["NillReporting"] == "No")
            {
                cbNillReporting.SelectedIndex = 0;
            }
            else
            {
                cbNillReporting.SelectedIndex = 1;
            }

            #region Authentication

            // Matched exactly against the item texts, and any other value picks "Foreign Banks".
            // The selection also sets bankCategories through the combo's handler, which is how the
            // category reaches the parameters.
            if (ConfigurationSettings.AppSettings["CategoriesofBank"] == "Domestic bank with overseas branches")
            {
                cbCategoriesOfBank.SelectedIndex = 0;
            }
            else if (ConfigurationSettings.AppSettings["CategoriesofBank"] == "Domestic bank without overseas branches")
            {
                cbCategoriesOfBank.SelectedIndex = 1;
            }
            else
            {
                cbCategoriesOfBank.SelectedIndex = 2;
            }
            // Does the same as cbNillReporting_SelectedIndexChanged, so the field matches the
            // combo even if no change event fired.
            if (cbNillReporting.SelectedIndex == 0)
                ISNillReporting = "false";
            else
                ISNillReporting = "true";

            // Starts at today. The click handler refuses this unless today is the last day of a
            // month, and a quarter-end month for 1009.
            dtpReportPeriodEndDate.Value = DateTime.Now;
            #region Bank details from Table

            WebiDEAL.Models.ClsBankDetailModel objClsBankModel = new WebiDEAL.Models.ClsBankDetailModel();
            // The returned object replaces the empty one, and its three values prefill the bank
            // boxes.
            objClsBankModel = objClsBankModel.FunPubSelectBankDetail();

            txtBankCode.Text = objClsBankModel.PropPubStrBankCode;
            txtBankName.Text = objClsBankModel.PropPubStrBankName;
            txtBankAddress.Text = objClsBankModel.PropPubStrBankAddress;
            #endregion

            #region Authorised Signatory details from Table

            // Prefills the signatory boxes only when a record exists for the logged-in user. The
            // select runs twice, once to count and once to take the first match.
            if (new ClsSignInfo().FunPubSelectSignInfo().Where(d => d.UserId == FrmLogin.UserId).Count() > 0)
            {
                ClsSignInfo objSignInfo = new ClsSignInfo().FunPubSelectSignInfo().Where(d => d.UserId == FrmLogin.UserId).First();
                txtASName.Text = objSignInfo.Name;
                txtDesignation.Text = objSignInfo.Designation;
                txtEmailId.Text = objSignInfo.EmailId;
                txtMobileNo.Text = objSignInfo.MobileNo;
                txtLandlineNo.Text = objSignInfo.LandlineNo;
            }
            #endregion

            #endregion

            // Shows the user id and the time the form loaded; the text is not updated afterwards.
            lblLoginName.Text = "User:-" + FrmLogin.UserId + " " + "" + System.DateTime.Now.ToShortTimeString();

            #region additional

            // Keeps the provider record with id 1016 pointing at the MySqlConnStr setting. It is
            // rewritten only when the stored connection string differs.
            ClsProviderModel ProviderModel = new ClsProviderModel().FunPubSelectProviders("1016");
            if (ProviderModel.PropPubStrConnectionString != System.Configuration.ConfigurationSettings.AppSettings["MySqlConnStr"])
            {
                ProviderModel.PropPubStrConnectionString = System.Configuration.ConfigurationSettings.AppSettings["MySqlConnStr"];
                ProviderModel.FunPubUpdateProvider(1016);
            }

            #endregion
        }

        /// <summary>
        /// Centres the group box in the client area on each resize, using integer division. With
        /// client width 1062 and box width 710, the left edge is 531 - 355 = 176.
        /// </summary>
        private void FrmCreateInstance_Resize(object sender, EventArgs e)
        {
            GbGenerateXBRLInstance.Location = new System.Drawing.Point((this.ClientSize.Width / 2) - (GbGenerateXBRLInstance.Size.Width / 2),
    (this.ClientSize.Height / 2) - (GbGenerateXBRLInstance.Size.Height / 2));
            GbGenerateXBRLInstance.Anchor = AnchorStyles.None;
        }

        /// <summary>
        /// Runs one generation on the worker thread in two stages: extraction, which ends with
        /// Staging.xml, and generation, which writes, validates and renders the instance. Each stop
        /// shows its own message box and returns. Extraction failures are caught, logged with
        /// status 3 and written to the error log; generation failures are logged with status 5.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {

            // Twenty-two slots, all filled below. Slots 1-10 and 16-21 get codes starting 50, and
            // slots 11-15 get codes starting 60; the prefix decides the PreLnkBaseId of each
            // parameter's Row in the staging document. Slot 0 gets no code.
            BGWorker.ReportProgress(5); ClsParameters[] param = new ClsParameters[22];

            string ErrorFileName = "";
            try
            {
                param[0] = new ClsParameters(); param[0].PropPubStrKey = "Not in Use"; param[0].PropPubStrValue = "";
                // DateofReport is always sent with an empty value.
                param[1] = new ClsParameters(); param[1].PropPubStrKey = "DateofReport"; param[1].PropPubStrValue = "";
                param[1].PropPubStrCode = "5003";
                param[2] = new ClsParameters(); param[2].PropPubStrKey = "TypeofFiling"; param[2].PropPubStrValue = TypeofFiling;
                param[2].PropPubStrCode = "5009";
                param[3] = new ClsParameters(); param[3].PropPubStrKey = "BankCategories"; param[3].PropPubStrValue = bankCategories;
                param[3].PropPubStrCode = "5010";
                param[4] = new ClsParameters(); param[4].PropPubStrKey = "BankCode"; param[4].PropPubStrValue = txtBankCode.Text;
                param[4].PropPubStrCode = "5002";
                param[5] = new ClsParameters(); param[5].PropPubStrKey = "BankName"; param[5].PropPubStrValue = txtBankName.Text;
                param[5].PropPubStrCode = "5001";
                // Dates are sent as yyyy-MM-dd here, while file names use dd-MMM-yyyy.
                param[6] = new ClsParameters(); param[6].PropPubStrKey = "ReportingDate"; param[6].PropPubStrValue = dtpReportPeriodEndDate.Value.ToString("yyyy-MM-dd");
                param[6].PropPubStrCode = "5004";
                param[7] = new ClsParameters(); param[7].PropPubStrKey = "BankAddress"; param[7].PropPubStrValue = txtBankAddress.Text;
                param[7].PropPubStrCode = "5005";
                // Code 5006 carries the nil reporting flag, except for FormId 1010, where it
                // carries ReportingType.
                if (FormId != 1010)
                {
                    param[8] = new ClsParameters(); param[8].PropPubStrKey = "NillReporting"; param[8].PropPubStrValue = ISNillReporting;
                    param[8].PropPubStrCode = "5006";
                }
                else
                {
                    param[8] = new ClsParameters(); param[8].PropPubStrKey = "ReportingType"; param[8].PropPubStrValue = ReportingType;
                    param[8].PropPubStrCode = "5006";
                }
                param[9] = new ClsParameters(); param[9].PropPubStrKey = "GeneralRemarks"; param[9].PropPubStrValue = txtGeneralRemaeks.Text;
                param[9].PropPubStrCode = "5007";
                param[10] = new ClsParameters(); param[10].PropPubStrKey = "ReportingStatus"; param[10].PropPubStrValue = ReportStatus;
                param[10].PropPubStrCode = "5008";

                param[16] = new ClsParameters();
                param[16].PropPubStrKey = "DateOfAudit";
                // The audit date is sent only when the status is "Audited"; otherwise the value is
                // empty.
                if (ReportStatus == "Audited")
                {
                    param[16].PropPubStrValue = dtpDateOfAudit.Value.ToString("yyyy-MM-dd");
                }
                else
                {
                    param[16].PropPubStrValue = string.Empty;
                }

                param[16].PropPubStrCode = "5016";


                param[17] = new ClsParameters(); param[17].PropPubStrKey = "ReturnVersion"; param[17].PropPubStrValue = ReturnVersion;
                param[17].PropPubStrCode = "5015";
                param[18] = new ClsParameters(); param[18].PropPubStrKey = "StartDate";
                if (FormId == 1011)
                {
                    // For 1011, the start is the first day of the period end's own month. From the
                    // last day of month 6, adding one day gives day 1 of month 7, going back a
                    // month gives day 1 of month 6, and that is the value.
                    DateTime CRILCDate = dtpReportPeriodEndDate.Value.AddDays(1);
                    CRILCDate = CRILCDate.AddMonths(-1);
                    param[18].PropPubStrValue = (new DateTime(CRILCDate.Year, CRILCDate.Month, 1)).ToString("yyyy-MM-dd");

                }
                else
                {
                    // Other forms go back two months and take day 1. A period end in month 6 gives
                    // day 1 of month 4, and month 2 gives day 1 of month 12 of the year before.
                    var date = dtpReportPeriodEndDate.Value.AddMonths(-2);

                    param[18].PropPubStrValue = (new DateTime(date.Year, date.Month, 1)).ToString("yyyy-MM-dd");
                }
                param[18].PropPubStrCode = "5011";

                param[19] = new ClsParameters(); param[19].PropPubStrKey = "ReturnCode";
                // 1011 takes the CRILC settings for return code, name and frequency, and every
                // other form takes the GALVOVEL ones.
                if (FormId == 1011)
                {
                    param[19].PropPubStrValue = System.Configuration.ConfigurationSettings.AppSettings["CRILCReturnCode"];
                }
                else
                {
                    param[19].PropPubStrValue = System.Configuration.ConfigurationSettings.AppSettings["GALVOVELReturnCode"];
                }
                param[19].PropPubStrCode = "5012";
                param[20] = new ClsParameters(); param[20].PropPubStrKey = "ReturnName";
                if (FormId == 1011)
                {
                    param[20].PropPubStrValue = System.Configuration.ConfigurationSettings.AppSettings["CRILCReturnName"];
                }
                else
                {
                    param[20].PropPubStrValue = System.Configuration.ConfigurationSettings.AppSettings["GALVOVELReturnName"];
                }
                param[20].PropPubStrCode = "5013";
                param[21] = new ClsParameters(); param[21].PropPubStrKey = "ReportingFrequency";
                if (FormId == 1011)
                {
                    param[21].PropPubStrValue = System.Configuration.ConfigurationSettings.AppSettings["CRILCReportingFrequency"];
                }
                else
                {
                    param[21].PropPubStrValue = System.Configuration.ConfigurationSettings.AppSettings["GALVOVELReportingFrequency"];
                }
                param[21].PropPubStrCode = "5014";
                // Signatory slots 11-15 are filled after 16-21. Output order follows the array
                // index, not the order of filling.
                param[11] = new ClsParameters(); param[11].PropPubStrKey = "ASName"; param[11].PropPubStrValue = txtASName.Text;
                param[11].PropPubStrCode = "6001";
                param[12] = new ClsParameters(); param[12].PropPubStrKey = "Designation"; param[12].PropPubStrValue = txtDesignation.Text;
                param[12].PropPubStrCode = "6002";
                param[13] = new ClsParameters(); param[13].PropPubStrKey = "MobileNo"; param[13].PropPubStrValue = txtMobileNo.Text;
                param[13].PropPubStrCode = "6003";
                param[14] = new ClsParameters(); param[14].PropPubStrKey = "LindlineNo"; param[14].PropPubStrValue = txtLandlineNo.Text;
                param[14].PropPubStrCode = "6004";
                param[15] = new ClsParameters(); param[15].PropPubStrKey = "EmailId"; param[15].PropPubStrValue = txtEmailId.Text;
                param[15].PropPubStrCode = "6005";

                WebiDEAL.Models.ClsInstanceLog objInstlog = new WebiDEAL.Models.ClsInstanceLog();
                objInstlog.FormId = FormId;
                objInstlog.ReportingDate = dtpReportPeriodEndDate.Value;
                // Both flags are set true here, so the extraction block below always runs.
                objInstlog.PropPubBoolIsExtract = true;
                objInstlog.PropPubBoolIsInstance = true;
                BGWorker.ReportProgress(10);

                // Rebuilt from its parts to drop fractions of a second. The same value is copied
                // into the DTC field below, and every later status update passes FormId and that
                // DTC to reach this row.
                objInstlog.DTC = new DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day, System.DateTime.Now.Hour, System.DateTime.Now.Minute, System.DateTime.Now.Second);
                objInstlog.UserId = FrmLogin.UserId;

                // The log row is inserted before any data is touched, so each later outcome can be
                // recorded against it.
                objInstlog.Insert();


                DTC = objInstlog.DTC;
                ReportingDate = objInstlog.ReportingDate;
                UserId = objInstlog.UserId;
                // Excel steps, all against the MySqlConnStr database, in order: store the period
                // end, clear the data, bulk-load every configured sheet, then run auto-populate,
                // the integer check and validation.
                if (ISNillReporting == "false")
                {
                    fn_SaveReportingDate();
                    fn_DeleteDataFormTable();

                    DataTable dtConfig;

                    dtConfig = fn_FetchDataFromConfiguration();

                    foreach (DataRow dr in dtConfig.Rows)
                    {
                        // Each call receives 12 and adds 12 to its own copy, so every sheet
                        // reports 24 percent; the bar does not build up across sheets.
                        fn_DumpDataInMySql(dr["ExcelName"].ToString(), dr["ExcelSheetName"].ToString(), dr["DBTableName"].ToString(), dr["StartIndex"].ToString(), dr["EndIndex"].ToString(), 12);
                    }
                    BGWorker.ReportProgress(25);
                    fn_AutoPopulate();
                    // The integer check runs here before validation and again below, and only the
                    // table from the second run is used.
                    fn_ExceptionFile();
                    fn_ValidateData();
                    BGWorker.ReportProgress(30);


                    DataTable dtException = fn_ExceptionFile();

                    // Any row blocks the run, because both answers to the OK/Cancel box end in a
                    // return; OK first offers to copy the file. Each Exception element carries
                    // SheetName, Column, Value and PAN from the row, a fixed description, and an
                    // empty KeyValue.
                    if (dtException.Rows.Count > 0)
                    {
                        int SrNo = 0;

                        XDocument Error = new XDocument(new XDeclaration("1.0", "utf-8", null),
                                    new XElement("Document"));
                        foreach (DataRow drErr in dtException.Rows)
                        {
                            Error.Root.Add(
                                                                    new XElement("Exception",
                                                                                                                           new XAttribute("SrNo", (SrNo = SrNo + 1)),
                                                                                                                          new XAttribute("SheetName", drErr["SheetName"].ToString()),
                                                                                                                          new XAttribute("Description", "Value is not in proper format"),
                                                                                                                           new XAttribute("Column", drErr["ColumnName"].ToString()),
                                                                                                                           new XAttribute("Value", drErr["Value"].ToString()),
                          new XAttribute("PAN", drErr["PAN"].ToString()),
                          new XAttribute("KeyValue", "")
                                                                        ));

                        }
                        BGWorker.ReportProgress(100);
                        // Same naming pattern as the instance file with Error.xml at the end, so
                        // the date is again the third '_' piece.
                        ErrorFileName = ReturnName + "_" + txtBankCode.Text + "_" + dtpReportPeriodEndDate.Value.ToString("dd-MMM-yyyy") + "_" + System.DateTime.Now.ToString("dd-MM-yy_hh-mm-ss_") + "Error.xml";
                        Error.Save(System.Configuration.ConfigurationSettings.AppSettings["RepositoryPath"] + System.Configuration.ConfigurationSettings.AppSettings["InstancePath"] +
                                FormId.ToString() + "\\" + ErrorFileName);
                        string ErroFilePath;
                        ErroFilePath = System.Configuration.ConfigurationSettings.AppSettings["RepositoryPath"] + System.Configuration.ConfigurationSettings.AppSettings["InstancePath"] +
                                  FormId.ToString() + "\\" + ErrorFileName;
                        // Records the error file name on the log row with status 5.
                        new ClsInstanceLog().FunPubUpdateErrorFile(ErrorFileName, FormId, DTC, 5);
                        DialogResult dlgRes = MessageBox.Show("The input file has Validation Errors on it." +
                                        "Please select folder to save error file.", "Exceptions", MessageBoxButtons.OKCancel, MessageBoxIcon.Stop);
                        if (dlgRes == DialogResult.OK)
                        {
                            try
                            {
                                // open dialog to save Error xml file
                                FolderBrowserDialog dialog = new FolderBrowserDialog();
                                // The folder dialog is shown through Invoker, and only an OK
                                // result leads to the copy.
                                if (DialogResult.OK == new Invoker(dialog).Invoke())
                                {
                                    // File.Copy without overwrite throws IOException when the
                                    // chosen folder already has a file of this name. The catch
                                    // below logs that and ends the run.
                                    string strSavePath = dialog.SelectedPath + "\\" + ErrorFileName;

                                    //Copy created file of GALVOVEL to selected directory.
                                    File.Copy(ErroFilePath, strSavePath);

                                    MessageBox.Show("File Saved successfully to the Selected Folder.", "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    return;
                                }
                                else
                                {
                                    return;
                                }


                            }
                            catch (Exception ex)
                            {
                                ClsLogger log = new ClsLogger();
                                log.fnLogErrorInDB(ex.Message.ToString(), "FrmCreateInstance - backgroundWorker1_DoWork", ex);
                                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }

                        }
                        else if (dlgRes == DialogResult.Cancel)
                        {
                            return;
                        }
                    }

                    // Cleared so that, unless warnings set it again, GenerateInstance receives an
                    // empty name and spares no same-date file.
                    ErrorFileName = "";
                    DataTable dtError;
                    DataTable dtWarning;
                    dtError = fn_ErrorFile();
                    dtWarning = fn_WarningsErrorFile();


                    // Errors and warnings share one Document with a running SrNo: error rows come
                    // first, numbered 1 to n, then warnings continue from n+1.
                    if (dtError.Rows.Count > 0 || dtWarning.Rows.Count > 0)
                    {
                        int SrNo = 0;

                        XDocument Error = new XDocument(new XDeclaration("1.0", "utf-8", null),
                                    new XElement("Document"));
                        foreach (DataRow drErr in dtError.Rows)
                        {
                            Error.Root.Add(
                                                                    new XElement("Error", new XAttribute("SrNo", (SrNo = SrNo + 1)),
                                                                                                                          new XAttribute("SheetName", drErr["ErrorSheet"].ToString()),
                                                                                                                          new XAttribute("Description", drErr["ErrorDesc"].ToString()),
                                                                                                                           new XAttribute("Column", drErr["ErrorColumn"].ToString()),
                                                                                                                           new XAttribute("Value", drErr["ErrorValue"].ToString()),
                          new XAttribute("keyField", drErr["keyField"].ToString()),
                          new XAttribute("KeyValue", drErr["KeyFieldValue"].ToString()))

                                                                        );

                        }
                        foreach (DataRow drWarn in dtWarning.Rows)
                        {
                            Error.Root.Add(
                                                                    new XElement("Warning", new XAttribute("SrNo", (SrNo = SrNo + 1)),
                                                                                                                          new XAttribute("SheetName", drWarn["ErrorSheet"].ToString()),
                                                                                                                          new XAttribute("Description", drWarn["ErrorDesc"].ToString()),
                                                                                                                           new XAttribute("Column", drWarn["ErrorColumn"].ToString()),
                                                                                                                           new XAttribute("Value", drWarn["ErrorValue"].ToString()),
                           new XAttribute("keyField", drWarn["keyField"].ToString()),
                          new XAttribute("KeyValue", drWarn["KeyFieldValue"].ToString()))
                                                                        );

                        }
                        // Errors take precedence. When both kinds exist, the file is saved as
                        // Error.xml and the run stops whatever the user answers.
                        if (dtError.Rows.Count > 0)
                        {
                            BGWorker.ReportProgress(100);
                            ErrorFileName = ReturnName + "_" + txtBankCode.Text + "_" + dtpReportPeriodEndDate.Value.ToString("dd-MMM-yyyy") + "_" + System.DateTime.Now.ToString("dd-MM-yy_hh-mm-ss_") + "Error.xml";
                            Error.Save(System.Configuration.ConfigurationSettings.AppSettings["RepositoryPath"] + System.Configuration.ConfigurationSettings.AppSettings["InstancePath"] +
                                    FormId.ToString() + "\\" + ErrorFileName);
                            string ErroFilePath;
                            ErroFilePath = System.Configuration.ConfigurationSettings.AppSettings["RepositoryPath"] + System.Configuration.ConfigurationSettings.AppSettings["InstancePath"] +
                                      FormId.ToString() + "\\" + ErrorFileName;

                            new ClsInstanceLog().FunPubUpdateErrorFile(ErrorFileName, FormId, DTC, 5);
                            DialogResult dlgRes = MessageBox.Show("The input file has Validation Errors on it." +
                                            "Please select folder to save error file.", "Error", MessageBoxButtons.OKCancel, MessageBoxIcon.Stop);
                            if (dlgRes == DialogResult.OK)
                            {
                                try
                                {
                                    // open dialog to save Error xml file
                                    FolderBrowserDialog dialog = new FolderBrowserDialog();
                                    if (DialogResult.OK == new Invoker(dialog).Invoke())
                                    {
                                        string strSavePath = dialog.SelectedPath + "\\" + ErrorFileName;

                                        //Copy created file of GALVOVEL to selected directory.
                                        File.Copy(ErroFilePath, strSavePath);

                                        MessageBox.Show("File Saved successfully to the Selected Folder.", "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                        return;
                                    }
                                    else
                                    {
                                        return;
                                    }


                                }
                                catch (Exception ex)
                                {
                                    ClsLogger log = new ClsLogger();
                                    log.fnLogErrorInDB(ex.Message.ToString(), "FrmCreateInstance - backgroundWorker1_DoWork", ex);
                                    MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    return;
                                }
                            }

                            else if (dlgRes == DialogResult.Cancel)
                            {
                                return;
                            }
                        }

                        else if (dtWarning.Rows.Count > 0)
                        {
                            // With warnings alone, the file is saved as Warning.xml, and its name
                            // stays in ErrorFileName so GenerateInstance keeps it.
                            ErrorFileName = ReturnName + "_" + txtBankCode.Text + "_" + dtpReportPeriodEndDate.Value.ToString("dd-MMM-yyyy") + "_" + System.DateTime.Now.ToString("dd-MM-yy_hh-mm-ss_") + "Warning.xml";
                            Error.Save(System.Configuration.ConfigurationSettings.AppSettings["RepositoryPath"] + System.Configuration.ConfigurationSettings.AppSettings["InstancePath"] +
                                    FormId.ToString() + "\\" + ErrorFileName);
                            string ErroFilePath;
                            ErroFilePath = System.Configuration.ConfigurationSettings.AppSettings["RepositoryPath"] + System.Configuration.ConfigurationSettings.AppSettings["InstancePath"] +
                                      FormId.ToString() + "\\" + ErrorFileName;

                            new ClsInstanceLog().FunPubUpdateErrorFile(ErrorFileName, FormId, DTC, 5);

                            DialogResult dlgRes = MessageBox.Show("Input Data has " + dtWarning.Rows.Count.ToString() + " Warning(s). Please select folder to save error file.",
                                "Error", MessageBoxButtons.OKCancel, MessageBoxIcon.Stop);
                            if (dlgRes == DialogResult.OK)
                            {
                                try
                                {
                                    // open dialog to save Error xml file
                                    FolderBrowserDialog dialog = new FolderBrowserDialog();
                                    if (DialogResult.OK == new Invoker(dialog).Invoke())
                                    {
                                        string strSavePath = dialog.SelectedPath + "\\" + ErrorFileName;

                                        //Copy created file of GALVOVEL to selected directory.
                                        File.Copy(ErroFilePath, strSavePath);

                                        MessageBox.Show("File Saved successfully to the Selected Folder.", "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    }

                                    // Asked whether or not the folder dialog was accepted. Yes
                                    // falls through to extraction with the warnings, and No ends
                                    // the run.
                                    DialogResult dlgResWarning = MessageBox.Show("Do you want to Generate Instance with warnings ? ", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                    if (dlgResWarning == DialogResult.No)
                                    {
                                        return;
                                    }


                                }
                                catch (Exception ex)
                                {
                                    ClsLogger log = new ClsLogger();
                                    log.fnLogErrorInDB(ex.Message.ToString(), "FrmCreateInstance - backgroundWorker1_DoWork", ex);
                                    MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    return;
                                }

                            }

                            else if (dlgRes == DialogResult.Cancel)
                            {
                                return;
                            }
                        }
                    }

                }
                // From here, nil and non-nil runs follow the same path.
                BGWorker.ReportProgress(38);
                // FormDR is the return record. Its PropPubLstPreLnkBase lists the templates, and
                // with none the run is logged with status 3 and stops.
                WebiDEAL.Models.ClsReturn FormDR = new WebiDEAL.Models.ClsReturn().FunPubSelect(objInstlog.FormId);

                if (FormDR.PropPubLstPreLnkBase.Count() == 0)
                {
                    new ClsInstanceLog().FunPubUpdateStatus(3, objInstlog.FormId, objInstlog.DTC, "No active templates present for selected Form");
                    return;
                }
                BGWorker.ReportProgress(40);
                ExcelTemplateName = FormDR.PropPubStrXSDPath;

                if (objInstlog.PropPubBoolIsExtract)
                {
                    IEnumerable<WebiDEAL.Models.ClsExtractModel> lstExtractQuery = new WebiDEAL.Models.ClsExtractModel().FunPubSelectQueryByReturnId(objInstlog.FormId);
                    if (lstExtractQuery == null)
                    {
                        new ClsInstanceLog().FunPubUpdateStatus(3, objInstlog.FormId, objInstlog.DTC, "No queries present for selected Form");
                        objInstlog = objInstlog.Select(objInstlog.FormId, objInstlog.DTC, objInstlog.UserId);
                        return;
                    }
                    new ClsInstanceLog().FunPubUpdateStatus(2, objInstlog.FormId, objInstlog.DTC, null);

                    // A query is used only if it is active and its template id matches exactly one
                    // template of the return.
                    IEnumerable<WebiDEAL.Models.ClsExtractModel> ActiveExtractQuery = lstExtractQuery.Where(dr => dr.PropPubBoolIsActive && FormDR.PropPubLstPreLnkBase.Where(d => d.PropPubIntId == dr.PropPubIntTemplateId).Count() == 1);
                    // Having no active query is logged with status 3 but does not stop the run
                    // here. For a non-nil run, the no-data check below then returns, because 0
                    // queries without data equals 0 active queries. A nil run continues with only
                    // the parameter rows.
                    if (ActiveExtractQuery.Count() == 0)
                    {
                        new ClsInstanceLog().FunPubUpdateStatus(3, objInstlog.FormId, objInstlog.DTC, "No active queries present for selected Form");
                        objInstlog = objInstlog.Select(objInstlog.FormId, objInstlog.DTC, objInstlog.UserId);
                    }

                    // Staging document: one Row per source row of each query, followed by one Row
                    // per coded parameter.
                    XDocument xmlDoc = new XDocument(new XDeclaration("1.0", "utf-8", "yes"),
                                              new XComment("Document..."),
                                              new XElement("Document"));
                    if (ISNillReporting == "false")
                    {
                        StringBuilder stQnRunningError = new StringBuilder();
                        List<string> stQnNoData = new List<string>();
                        foreach (WebiDEAL.Models.ClsExtractModel oneQuery in ActiveExtractQuery)
                        {
                            // objPreLink supplies PropPubBoolIsClmnMap, which decides whether
                            // unmapped columns are copied under their own names.
                            WebiDEAL.Models.ClsPreLnkBase objPreLink = new WebiDEAL.Models.ClsPreLnkBase().FunPubSelect(oneQuery.PropPubIntReturnId, oneQuery.PropPubIntTemplateId);

                            // Each mapping has the form "Target~Source", and mappings are
                            // separated by '|'. An entry without '~' throws on the [1] index and
                            // ends extraction through the outer catch.
                            string[] MappedFields = oneQuery.PropPubStrMappedFields.Split('|');

                            DataTable dt = new DataTable();
                            try
                            {
                                // The provider id is parsed from text, and the query is narrowed
                                // to the reporting date by FunPriAddDateFilter. A failure is
                                // recorded and the loop moves on; any recorded failure stops the
                                // run after the loop.
                                dt = new CommonClass.ClsSqlQuerys().FunPubStaReturnDataSet(int.Parse(oneQuery.PropPubStrSourceProviderId), FunPriAddDateFilter(oneQuery.PropPubStrQuery, objInstlog.ReportingDate, oneQuery.PropPubStrRptDtClmnName)).Tables[0];
                            }
                            catch (Exception ex)
                            {
                                stQnRunningError.Append(oneQuery.PropPubStrQueryName + ": " + ex.Message + ex.StackTrace + ", ");
                                continue;
                            }

                            if (dt.Rows.Count == 0)
                            {
                                stQnNoData.Add(oneQuery.PropPubStrQueryName);
                            }
                            else
                            {
                                List<XElement> xmlAppend = new List<XElement>();
                                foreach (DataRow drData in dt.Rows)
                                {
                                    XElement oneRow = new XElement("Row");
                                    foreach (DataColumn Dc in dt.Columns)
                                    {
                                        // Matches the column name against each mapping's Source
                                        // part, trimmed and upper-cased on both sides. Example:
                                        // mapping "PAN~PanNo" and column PANNO give an attribute
                                        // PAN carrying the row's PanNo value.
                                        var SelectedFields = MappedFields.Where(a => a.Split('~')[1].Trim().ToUpper() == Dc.ColumnName.ToUpper());

                                        string clmnIntMapping = SelectedFields.FirstOrDefault() ?? string.Empty;
                                        // A Target of PreLnkBaseId is never written from data. The
                                        // row gets its own PreLnkBaseId attribute below, and
                                        // adding a second attribute with that name would throw.
                                        if (SelectedFields.Count() > 0 && clmnIntMapping.Split('~')[0].Trim().ToUpper() != "PRELNKBASEID")
                                        {
                                            oneRow.Add(new XAttribute(clmnIntMapping.Split('~')[0],
                                                clmnIntMapping.Split('~')[1] != string.Empty ? drData[clmnIntMapping.Split('~')[1]].ToString() : string.Empty));
                                        }
                                        // Dynamic header mapping
                                        else if (objPreLink.PropPubBoolIsClmnMap && clmnIntMapping.Split('~')[0].Trim().ToUpper() != "PRELNKBASEID" &&
                                            SelectedFields.Count(a => a.Split('~')[0].Trim().ToUpper() != Dc.ColumnName.ToUpper()) == 0)
                                        {
                                            // Reached with column mapping on when the column has
                                            // no mapping. clmnIntMapping is then empty, its Target
                                            // part is "" and the Count is 0, so the column is
                                            // copied under its own name.
                                            oneRow.Add(new XAttribute(Dc.ColumnName, drData[Dc.ColumnName].ToString()));
                                        }
                                    }
                                    // Tags every data row with the query's template id.
                                    oneRow.Add(new XAttribute("PreLnkBaseId", oneQuery.PropPubIntTemplateId));
                                    xmlAppend.Add(oneRow);
                                }

                                foreach (XElement oneData in xmlAppend)
                                {
                                    xmlDoc.Element("Document").Add(oneData);
                                }
                            }
                        }
                        BGWorker.ReportProgress(50);
                        // Any failed query ends the run with status 3, listing each failure as its
                        // name, message and stack trace.
                        if (stQnRunningError.Length > 0)
                        {
                            new ClsInstanceLog().FunPubUpdateStatus(3, objInstlog.FormId, objInstlog.DTC, "Some of the querries does not executed successfully: " + stQnRunningError.ToString().TrimEnd(' ', ','));
                            MessageBox.Show("Some of the querries does not executed successfully: " + stQnRunningError.ToString().TrimEnd(' ', ','));
                            BGWorker.ReportProgress(100);

                            return;
                        }
                        // Stops only when every active query returned no rows; a partly empty
                        // result continues.
                        if (stQnNoData.Count == ActiveExtractQuery.Count())
                        {
                            new ClsInstanceLog().FunPubUpdateStatus(3, objInstlog.FormId, objInstlog.DTC, "Following querries have no data for desired reporting date: " + string.Join(", ", stQnNoData.ToArray()).TrimEnd(' ', ','));
                            MessageBox.Show("Following querries have no data for desired reporting date: " + string.Join(", ", stQnNoData.ToArray()).TrimEnd(' ', ','));
                            BGWorker.ReportProgress(100);

                            return;
                        }
                    }

                    // Codes starting "50" become rows with PreLnkBaseId 1, and codes starting "60"
                    // rows with PreLnkBaseId 2; a parameter with any other code adds nothing.
                    foreach (var oneParam in param)
                    {
                        if (oneParam.PropPubStrCode == "" || (oneParam.PropPubStrCode) == null)
                        {
                            continue;
                        }
                        else if (oneParam.PropPubStrCode.StartsWith("50"))
                            xmlDoc.Element("Document").Add(new XElement("Row", new XAttribute("Code", oneParam.PropPubStrCode),
                       new XAttribute("CodeDescription", oneParam.PropPubStrKey),
                       new XAttribute("Value", oneParam.PropPubStrValue != string.Empty ? oneParam.PropPubStrValue : ""), new XAttribute("PreLnkBaseId", 1)));
                        else if (oneParam.PropPubStrCode.StartsWith("60"))
                            xmlDoc.Element("Document").Add(new XElement("Row", new XAttribute("Code", oneParam.PropPubStrCode),
                       new XAttribute("CodeDescription", oneParam.PropPubStrKey),
                       new XAttribute("Value", oneParam.PropPubStrValue), new XAttribute("PreLnkBaseId", 2)));
                    }

                    // Staging.xml lives under RepositoryPath + XmlDataBasePath, in a folder named
                    // after the return id, and is replaced on each run. Save throws
                    // DirectoryNotFoundException if that folder does not exist.
                    if (File.Exists(System.Configuration.ConfigurationSettings.AppSettings["RepositoryPath"] + System.Configuration.ConfigurationSettings.AppSettings["XmlDataBasePath"].ToString() + "\\" + FormDR.PropPubIntId.ToString() + "\\Staging.xml"))
                    {
                        File.Delete(System.Configuration.ConfigurationSettings.AppSettings["RepositoryPath"] + System.Configuration.ConfigurationSettings.AppSettings["XmlDataBasePath"].ToString() + "\\" + FormDR.PropPubIntId.ToString() + "\\Staging.xml");
                    }
                    xmlDoc.Save(System.Configuration.ConfigurationSettings.AppSettings["RepositoryPath"] + System.Configuration.ConfigurationSettings.AppSettings["XmlDataBasePath"].ToString() + "\\" + FormDR.PropPubIntId.ToString() + "\\Staging.xml");

                    // Status 1 marks extraction as done. Generation follows in its own try, so its
                    // failures are logged with status 5 instead of 3.
                    new ClsInstanceLog().FunPubUpdateStatus(1, objInstlog.FormId, objInstlog.DTC, null);
                    BGWorker.ReportProgress(55);
                }
            }

            catch (Exception ex)
            {
                // Extraction failures are shown with their stack trace, logged with status 3,
                // written to ClsErrorLog, and the bar is set to 100.
                MessageBox.Show(ex.Message + ex.StackTrace, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                if (FormId != 0)
                {
                    new ClsInstanceLog().FunPubUpdateStatus(3, FormId, DTC, ex.Message + ex.StackTrace);
                    new ClsErrorLog("CreateInstance", FormId.ToString(), UserId, "Error While Extraction Processing", "", ex.Message, ex.StackTrace).Insert();
                }

                BGWorker.ReportProgress(100, ex.Message);

                return;
            }

            #region Generate Instance

            try
            {
                try
                {
                    GC.Collect();
                    GC.WaitForPendingFinalizers();


                    // Reread from the table that the click handler updated before starting the
                    // worker.
                    ObjBankDetailMod = new ClsBankDetailModel().FunPubSelectBankDetail();
                    BGWorker.ReportProgress(60);

                    objReturn = new WebiDEAL.Models.ClsReturn().FunPubSelect(FormId);
                    // ErrorFileName holds the warning file name or is empty, as set during
                    // extraction.
                    InstFileName = GenerateInstance(objReturn, DTC, ReportingDate, ObjBankDetailMod, ErrorFileName);
                    BGWorker.ReportProgress(80);

                    if (InstFileName == "")
                    {
                        BGWorker.ReportProgress(100);
                        new ClsInstanceLog().FunPubUpdateStatus(5, FormId, DTC, "Error in Instance Generation");
                        return;
                    }
                    // Status 6 records the instance file name on the log row.
                    new ClsInstanceLog().FunPubUpdateInstanceFile(InstFileName, FormId, DTC, 6);

                    #region XBRL VALIDATION

                    // Validates the written file against the return's schema href. On error, the
                    // error file is recorded with status 5 and the run stops before rendering,
                    // while the instance file stays in the folder.
                    ClsValidationReturnStatus RetStatus = new ClsValidateInstanceWithLGV().FunPubValidateInstance(System.Configuration.ConfigurationSettings.AppSettings["RepositoryPath"] + System.Configuration.ConfigurationSettings.AppSettings["InstancePath"] + FormId.ToString() + "\\" + InstFileName, FormId.ToString(), true, true, objReturn.PropPubStrHref);

                    if (RetStatus.IsHasError)
                    {
                        new ClsInstanceLog().FunPubUpdateErrorFile(RetStatus.StrErrorFileName, FormId, DTC, 5);
                        MessageBox.Show("Error in XBRL Validation,instance generated with the Error,Please check error-'ValidationError.zip' file for more details.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        BGWorker.ReportProgress(100);

                        return;
                    }

                    #endregion XBRL VALIDATION

                    string RenderedFilePath = "";
                    // 1011 is rendered by ClsCustomRendering and every other form by ClsRenderer.
                    // An empty path means rendering failed, which records status 10 and stops.
                    if (FormId == 1011)
                    {
                        RenderedFilePath = new ClsCustomRendering().CRILCRendering(1011, System.Configuration.ConfigurationSettings.AppSettings["RepositoryPath"] + System.Configuration.ConfigurationSettings.AppSettings["InstancePath"] + FormId.ToString() + "\\" + InstFileName);
                    }
                    else
                    {
                        RenderedFilePath = new ClsRenderer().FunPriGetRender(FormId, System.Configuration.ConfigurationSettings.AppSettings["RepositoryPath"] + System.Configuration.ConfigurationSettings.AppSettings["InstancePath"] + FormId.ToString() + "\\" + InstFileName);
                    }
                    if (RenderedFilePath != "")
                    {
                        new ClsInstanceLog().FunPubUpdateRenderedExcel(RenderedFilePath, FormId, DTC, 8);
                    }
                    else
                    {
                        new ClsInstanceLog().FunPubUpdateStatus(10, FormId, DTC, "Error in Instance Rendering");
                        return;
                    }
                    // Status 11 is the value that the check below treats as success.
                    new ClsInstanceLog().FunPubUpdateStatus(11, FormId, DTC, "");

                    string XmlBDPath = System.Configuration.ConfigurationSettings.AppSettings["RepositoryPath"] + System.Configuration.ConfigurationSettings.AppSettings["XmlDataBasePath"];


                    // Creates the XmlDataBasePath folder when absent; Staging.xml was already
                    // saved beneath it during extraction.
                    if (!System.IO.Directory.Exists(XmlBDPath))
                    {
                        System.IO.Directory.CreateDirectory(XmlBDPath);
                    }

                    BGWorker.ReportProgress(100);
                    //Checking ERROR message Condition
                    WebiDEAL.Models.ClsInstanceLog ObjInstanceLog_ReturnMessage = new WebiDEAL.Models.ClsInstanceLog().Select(FormId, DTC, FrmLogin.UserId);
                    // The log row is read back by FormId, DTC and the logged-in user, and its
                    // Status decides the message. Any other status shows the Comment stored with
                    // it.
                    if (ObjInstanceLog_ReturnMessage.Status == 11)
                    {
                        MessageBox.Show("Instance generated successfully", "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        MessageBox.Show("Error in instance generation. " + ObjInstanceLog_ReturnMessage.Comment, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                catch (Exception ex)
                {
                    if (FormId != 0)
                    {
                        // Generation failures are shown and logged with status 5 together with the
                        // exception text.
                        MessageBox.Show("Error in instance generation. " + ex.Message + ex.InnerException, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        new ClsInstanceLog().FunPubUpdateStatus(5, FormId, DTC, string.Concat(ex.Message, ex.StackTrace));
                    }

                    BGWorker.ReportProgress(100, ex.Message);
                    return;
                }
            }
            finally
            {
                // Collects on every exit from the generation stage, including the early returns.
                GC.Collect();
            }
            #endregion
        }

        /// <summary>
        /// Runs on the UI thread. Every value reported in this class lies between 0 and 100, inside
        /// the bar's default range.
        /// </summary>
        private void BGWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            progressBar1.Value = e.ProgressPercentage;
        }

        /// <summary>
        /// Clears the chosen file path and enables the text box.
        /// </summary>
        private void RBExcel_CheckedChanged(object sender, EventArgs e)
        {
            txtUploadFile.Text = "";
            txtUploadFile.Enabled = true;
        }

        private void RBDAT_CheckedChanged(object sender, EventArgs e)
        {
            txtUploadFile.Text = "";
            txtUploadFile.Enabled = true;
        }

        /// <summary>
        /// Clears the chosen file path and disables the text box.
        /// </summary>
        private void RBSqlServer_CheckedChanged(object sender, EventArgs e)
        {
            txtUploadFile.Text = "";
            txtUploadFile.Enabled = false;
        }

        #endregion

        #region XBRL Validation controls

        /// <summary>
        /// RunWorkerAsync throws InvalidOperationException if BGWorkerValidate is still busy.
        /// </summary>
        private void BtnValidateIns_Click(object sender, EventArgs e)
        {
            BGWorkerValidate.RunWorkerAsync();
        }

        /// <summary>
        /// Only resets the shared progress bar to 0 through the progress event.
        /// </summary>
        private void BGWorkerValidate_DoWork(object sender, DoWorkEventArgs e)
        {
            BGWorkerValidate.ReportProgress(0);
        }

        private void BGWorkerValidate_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            progressBar1.Value = e.ProgressPercentage;
        }

        #endregion
        #endregion
        #region SetHintQuestion

        /// <summary>
        /// Opens the hint question form modally. The link stays visible until the next load finds a
        /// question id above zero.
        /// </summary>
        private void LlSetQuestion_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            FrmSetHintQuestion objSetHintQuestion = new FrmSetHintQuestion();
            objSetHintQuestion.ShowDialog();
        }

        /// <summary>
        /// Indexes 0 and 1 both give "0". "1" is set only for any other index, such as -1 when
        /// nothing is selected.
        /// </summary>
        private void cbReportStatus_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbReportStatus.SelectedIndex == 0)
            {
                isRevised = "0";
            }
            else if (cbReportStatus.SelectedIndex == 1)
            {
                isRevised = "0";
            }
            else
            {
                isRevised = "1";
            }
        }
        #endregion
        /// <summary>
        /// Runs Sp_DeleteAllData before the sheets are bulk-loaded. CommandTimeout is in seconds,
        /// so 6000 allows 100 minutes, and errors are rethrown to DoWork's catch.
        /// </summary>
        void fn_DeleteDataFormTable()
        {
            try
            {

                string strMySqlCon = System.Configuration.ConfigurationManager.AppSettings["MySqlConnStr"];
                MySqlConnection MySqlCon = new MySqlConnection(strMySqlCon);
                MySqlCon.Open();
                MySqlCommand MySqlCmd = new MySqlCommand("call Sp_DeleteAllData();", MySqlCon);
                MySqlCmd.CommandTimeout = 6000;
                MySqlCmd.ExecuteNonQuery();
                MySqlCmd.Dispose();
                MySqlCon.Close();
                MySqlCon.Dispose();

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Runs Sp_AutoPopulate after all sheets are loaded and before the integer and validation
        /// checks; errors reach DoWork's catch.
        /// </summary>
        void fn_AutoPopulate()
        {
            try
            {
                string strMySqlCon = System.Configuration.ConfigurationManager.AppSettings["MySqlConnStr"];
                MySqlConnection MySqlCon = new MySqlConnection(strMySqlCon);
                MySqlCon.Open();
                MySqlCommand MySqlCmd = new MySqlCommand("call Sp_AutoPopulate();", MySqlCon);
                MySqlCmd.CommandTimeout = 6000;
                MySqlCmd.ExecuteNonQuery();
                MySqlCmd.Dispose();
                MySqlCon.Close();
                MySqlCon.Dispose();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        void fn_ValidateData()
        {
            try
            {
                string strMySqlCon = System.Configuration.ConfigurationManager.AppSettings["MySqlConnStr"];
                MySqlConnection MySqlCon = new MySqlConnection(strMySqlCon);
                MySqlCon.Open();
                MySqlCommand MySqlCmd = new MySqlCommand("call Sp_DeleteAllDataWithNullValues();call Sp_ValidateData(@ReturnName);call Sp_ValidateWarnings();", MySqlCon);
                MySqlCmd.Parameters.AddWithValue("@ReturnName", ReturnName);
                MySqlCmd.CommandTimeout = 6000;
                MySqlCmd.ExecuteNonQuery();
                MySqlCmd.Dispose();
                MySqlCon.Close();
                MySqlCon.Dispose();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Calls SP_VALIDATE_INTEGER and reads VALIDATE_INTEGER in one command. DoWork reads
        /// SheetName, ColumnName, Value and PAN from the rows, and any row stops the run.
        /// </summary>
        DataTable fn_ExceptionFile()
        {
            DataTable DT = new DataTable();
            try
            {

                string strMySqlCon = System.Configuration.ConfigurationManager.AppSettings["MySqlConnStr"];
                MySqlConnection MySqlCon = new MySqlConnection(strMySqlCon);

                MySqlCon.Open();
                MySqlCommand MySqlCmd = new MySqlCommand("CALL SP_VALIDATE_INTEGER();SELECT * FROM VALIDATE_INTEGER;", MySqlCon);
                MySqlDataAdapter DA = new MySqlDataAdapter(MySqlCmd);
                DA.Fill(DT);
                MySqlCmd.Dispose();
                MySqlCon.Close();
                MySqlCon.Dispose();

            }
            catch (Exception ex)
            {
                throw ex;
            }
            return DT;
        }
        /// <summary>
        /// Returns the configuration rows for ReturnName. DoWork reads ExcelName, ExcelSheetName,
        /// DBTableName, StartIndex and EndIndex from each row and loads one sheet range per row.
        /// </summary>
        DataTable fn_FetchDataFromConfiguration()
        {
            DataTable DT = new DataTable();
            try
            {
                string strMySqlCon = System.Configuration.ConfigurationManager.AppSettings["MySqlConnStr"];
                MySqlConnection MySqlCon = new MySqlConnection(strMySqlCon);
                MySqlCon.Open();
                MySqlCommand MySqlCmd = new MySqlCommand("SELECT * FROM CONFIGURATION_M where ExcelName=@ExcelName;", MySqlCon);
                MySqlCmd.Parameters.AddWithValue("@ExcelName", ReturnName);
                MySqlDataAdapter DA = new MySqlDataAdapter(MySqlCmd);
                DA.Fill(DT);
                MySqlCmd.Dispose();
                MySqlCon.Close();
                MySqlCon.Dispose();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return DT;
        }

        /// <summary>
        /// Moves one sheet range into a MySQL table. It reads the cells through the ACE OLE DB
        /// provider, writes them to a temporary text file and bulk-loads that file. sStartIndx and
        /// sEndIndx are cell addresses: sheet Data with A5 and K500 reads [Data$A5:K500].
        /// </summary>
        private void fn_DumpDataInMySql(string sExcelName, string sExcelSheet, string sDbTable, string sStartIndx, string sEndIndx, int progress)
        {
            try
            {
                string strMySqlCon = null;
                // HDR=NO makes the first row of the range data instead of column names, and IMEX=1
                // asks the driver to read mixed columns as text. The ACE 12.0 provider must be
                // installed.
                string strCon = @"Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + txtUploadFile.Text.Trim() + ";Extended Properties=\"Excel 12.0 Xml;HDR=NO;IMEX=1\"";

                using (OleDbConnection oCon = new OleDbConnection(strCon))
                {
                    OleDbCommand oCmd = new OleDbCommand("Select * FROM [" + sExcelSheet + "$" + sStartIndx + ":" + sEndIndx + "]", oCon);
                    oCon.Open();
                    OleDbDataAdapter oDa = new OleDbDataAdapter(oCmd);
                    DataTable ds = new DataTable();
                    oDa.Fill(ds);

                    // The temporary file sits in the form's instance folder and is named with a
                    // leading space, the sheet name and today's date as yyyy_MM_dd. A leftover
                    // from an earlier run is deleted first.
                    string strTxtFilePath = System.Configuration.ConfigurationSettings.AppSettings["RepositoryPath"] + System.Configuration.ConfigurationSettings.AppSettings["InstancePath"] + FormId.ToString() + "\\ " +
                    sExcelSheet + DateTime.Now.Date.ToString("yyyy_MM_dd") + ".txt";
                    if (File.Exists(strTxtFilePath))
                    {
                        File.Delete(strTxtFilePath);
                    }


                    using (StreamWriter swout = new StreamWriter(strTxtFilePath))
                    {
                        foreach (DataRow dr in ds.Rows)
                        {
                            System.Text.StringBuilder sb = new System.Text.StringBuilder();

                            for (int i = 0; i < ds.Columns.Count; i++)
                            {
                                // Each cell is trimmed and followed by ":;", the last one
                                // included, so cells a, b and c are written as "a:;b:;c:;". Empty
                                // cells become empty fields.
                                sb.Append((Convert.ToString(dr[i])).Trim() + ":;");
                            }
                            swout.WriteLine(sb.ToString());
                        }
                    }



                    strMySqlCon = System.Configuration.ConfigurationManager.AppSettings["MySqlConnStr"];
                    using (DbDataReader dre = oCmd.ExecuteReader())
                    using (MySqlConnection MySqlCon1 = new MySqlConnection(strMySqlCon))
                    {
                        MySqlCon1.Open();

                        MySqlBulkLoader bl = new MySqlBulkLoader(MySqlCon1);
                        // sDbTable comes from the configuration row and names the target table.
                        bl.TableName = sDbTable;

                        bl.FieldTerminator = ":;";
                        // WriteLine writes Environment.NewLine, the terminator set here.
                        bl.LineTerminator = Environment.NewLine;
                        // Local loads the file from this machine over the connection, and the path
                        // is passed with forward slashes.
                        bl.Local = true;
                        bl.FileName = strTxtFilePath.Replace("\\", "/");
                        bl.NumberOfLinesToSkip = 0;
                        bl.Timeout = 120;

                        // A loaded row whose key already exists in the table replaces the old row.
                        bl.ConflictOption = MySqlBulkLoaderConflictOption.Replace;
                        bl.Load();
                        progress = progress + 12;
                        BGWorker.ReportProgress(progress, "Data Exported To Sql Server Successfully For The Sheet :-" + sExcelSheet);

                        dre.Close();
                        dre.Dispose();
                        MySqlCon1.Close();
                        MySqlCon1.Dispose();
                    }
                    oCon.Close();

                    System.GC.Collect();

                    // The temporary file is removed after a successful load. When any earlier step
                    // throws, the exception propagates and the file is left in the folder.
                    if (File.Exists(strTxtFilePath))
                    {
                        File.Delete(strTxtFilePath);
                    }
                }
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }
        /// <summary>
        /// Keeps bankCategories equal to the shown text, which becomes the code 5010 parameter.
        /// </summary>
        private void cbCategoriesOfBank_SelectedIndexChanged(object sender, EventArgs e)
        {
            bankCategories = cbCategoriesOfBank.SelectedItem.ToString();
        }

        /// <summary>
        /// Runs on every change of return, including the one raised by data binding at load. FormId
        /// comes from SelectedValue, the return's Id, and decides which controls are visible. The
        /// SMA2/JLF combo and label sit at the same position as the Nil Reporting ones, so
        /// visibility decides which pair is seen.
        /// </summary>
        private void cbReturn_SelectedIndexChanged(object sender, EventArgs e)
        {
            ReturnName = cbReturn.Text.ToString();
            FormId = Convert.ToInt32(cbReturn.SelectedValue);


            // Shows the audit date for Audited status whatever the return;
            // cbReportStatus_SelectedIndexChanged_1 limits this to 1009 when the status changes.
            if (cbReportStatus.SelectedIndex == 0)
            {
                label15.Visible = true;
                dtpDateOfAudit.Visible = true;
            }
            else
            {
                label15.Visible = false;
                dtpDateOfAudit.Visible = false;
            }

            if (FormId == 1009)
            {

                lblCatOfBank.Visible = true;
                label9.Visible = true;
                cbCategoriesOfBank.Visible = true;
                lblBankAddress.Visible = true;
                label13.Visible = true;
                txtBankAddress.Visible = true;
                this.lblSMA2orJLF.Visible = false;
                this.cbReportSma2type.Visible = false;

                label26.Visible = true;
                label14.Visible = true;
                txtReturnVersion.Visible = true;
                // ReturnVersion and the text box are both reset from settings, overwriting
                // anything the user typed.
                ReturnVersion = ConfigurationManager.AppSettings["GALVOVELVersion"];
                txtReturnVersion.Text = ReturnVersion;
                this.LnkCRILCsamplefile.Visible = false;
                this.LnkRLCsamplefile.Visible = true;
            }

            else if (FormId == 1011)
            {

                lblCatOfBank.Visible = false;
                label9.Visible = false;
                cbCategoriesOfBank.Visible = false;
                label26.Visible = true;
                label14.Visible = true;
                txtReturnVersion.Visible = true;
                lblBankAddress.Visible = false;
                txtBankAddress.Visible = false;
                label13.Visible = false;
                this.lblSMA2orJLF.Visible = false;
                this.cbReportSma2type.Visible = false;
                ReturnVersion = ConfigurationManager.AppSettings["CRILCVersion"];
                txtReturnVersion.Text = ReturnVersion;
                LnkCRILCsamplefile.Visible = true;
                LnkRLCsamplefile.Visible = false;

            }

            else
            {

                // Forms other than 1009 and 1011 keep the return version and sample links as they
                // were.
                lblBankAddress.Visible = false;
                label9.Visible = false;
                txtBankAddress.Visible = false;
                lblCatOfBank.Visible = false;
                label9.Visible = false;
                cbCategoriesOfBank.Visible = false;
                lblSMA2orJLF.Visible = true;
                cbReportSma2type.Visible = true;
            }

        }

        /// <summary>
        /// Reads every row of validationdtl. DoWork reads ErrorSheet, ErrorDesc, ErrorColumn,
        /// ErrorValue, keyField and KeyFieldValue, and any row stops the run.
        /// </summary>
        DataTable fn_ErrorFile()
        {
            DataTable DT = new DataTable();
            try
            {

                string strMySqlCon = System.Configuration.ConfigurationManager.AppSettings["MySqlConnStr"];
                MySqlConnection MySqlCon = new MySqlConnection(strMySqlCon);

                MySqlCon.Open();
                MySqlCommand MySqlCmd = new MySqlCommand("SELECT * FROM validationdtl;", MySqlCon);
                MySqlDataAdapter DA = new MySqlDataAdapter(MySqlCmd);
                DA.Fill(DT);
                MySqlCmd.Dispose();
                MySqlCon.Close();
                MySqlCon.Dispose();

            }
            catch (Exception ex)
            {
                throw ex;
            }
            return DT;
        }
        /// <summary>
        /// Same columns from VALIDATIONDTL_WARNING. Rows here allow generation to go on if the user
        /// agrees.
        /// </summary>
        DataTable fn_WarningsErrorFile()
        {
            DataTable DT = new DataTable();
            try
            {

                string strMySqlCon = System.Configuration.ConfigurationManager.AppSettings["MySqlConnStr"];
                MySqlConnection MySqlCon = new MySqlConnection(strMySqlCon);

                MySqlCon.Open();
                MySqlCommand MySqlCmd = new MySqlCommand("SELECT * FROM VALIDATIONDTL_WARNING;", MySqlCon);
                MySqlDataAdapter DA = new MySqlDataAdapter(MySqlCmd);
                DA.Fill(DT);
                MySqlCmd.Dispose();
                MySqlCon.Close();
                MySqlCon.Dispose();

            }
            catch (Exception ex)
            {
                throw ex;
            }
            return DT;
        }
        /// <summary>
        /// The combo is owner-drawn so the highlighted entry's full text can be shown in a tooltip
        /// at its lower right corner. The box is 134 pixels wide, narrower than the longer category
        /// names.
        /// </summary>
        private void cbCategoriesOfBank_DrawItem(object sender, DrawItemEventArgs e)
        {
            // Index -1 comes when there is no item to draw.
            if (e.Index < 0)
                return;
            string text = cbCategoriesOfBank.GetItemText(cbCategoriesOfBank.Items[e.Index]);

            e.DrawBackground();
            using (SolidBrush br = new SolidBrush(e.ForeColor))
                e.Graphics.DrawString(text, e.Font, br, e.Bounds);

            if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
            {
                toolTip1.Show(text, cbCategoriesOfBank, e.Bounds.Right, e.Bounds.Bottom);
            }
            e.DrawFocusRectangle();
        }

        /// <summary>
        /// The tooltip is shown without a duration, so it is hidden here and on Leave.
        /// </summary>
        private void cbCategoriesOfBank_DropDownClosed(object sender, EventArgs e)
        {
            toolTip1.Hide(cbCategoriesOfBank);
        }

        private void cbCategoriesOfBank_Leave(object sender, EventArgs e)
        {
            toolTip1.Hide(cbCategoriesOfBank);
        }

        /// <summary>
        /// Opens the PAN import form modally for the current FormId.
        /// </summary>
        private void btnImportPanDetails_Click(object sender, EventArgs e)
        {
            ImportPanDatails objImportPan = new ImportPanDatails();
            objImportPan.FormId = FormId;
            objImportPan.ShowDialog();
        }
        /// <summary>
        /// Index 0 is "No". The field is compared with "false" wherever the upload steps are
        /// decided.
        /// </summary>
        private void cbNillReporting_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbNillReporting.SelectedIndex == 0)
                ISNillReporting = "false";
            else
                ISNillReporting = "true";
        }

        /// <summary>
        /// Indexes map to the item texts, and any index other than 0 or 1 gives "Both".
        /// </summary>
        private void cbReportSma2type_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbReportSma2type.SelectedIndex == 0)
                ReportingType = "SMA2";
            else if (cbReportSma2type.SelectedIndex == 1)
                ReportingType = "Formation of JLF";
            else
                ReportingType = "Both";
        }

        /// <summary>
        /// Replaces the contents of REPORTINGDATE_M with the single period end date as yyyy-MM-dd.
        /// It runs before the sheets are loaded, and errors are rethrown to DoWork.
        /// </summary>
        private void fn_SaveReportingDate()
        {
            try
            {
                string strMySqlCon = System.Configuration.ConfigurationManager.AppSettings["MySqlConnStr"];
                MySqlConnection MySqlCon = new MySqlConnection(strMySqlCon);
                string myQuery = "DELETE FROM REPORTINGDATE_M; INSERT INTO REPORTINGDATE_M VALUES (@ReportingDate);";


                MySqlCon.Open();
                MySqlCommand MySqlCmd = new MySqlCommand(myQuery, MySqlCon);
                MySqlCmd.Parameters.AddWithValue("@ReportingDate", dtpReportPeriodEndDate.Value.ToString("yyyy-MM-dd"));
                MySqlCmd.CommandTimeout = 6000;
                MySqlCmd.ExecuteNonQuery();
                MySqlCmd.Dispose();
                MySqlCon.Close();
                MySqlCon.Dispose();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void dtpReportPeriodEndDate_ValueChanged(object sender, EventArgs e)
        {

        }

        private void label15_Click(object sender, EventArgs e)
        {

        }

        private void label14_Click(object sender, EventArgs e)
        {

        }

        private void dateTimePicker1_ValueChanged(object sender, EventArgs e)
        {

        }

        private void txtGeneralRemaeks_TextChanged(object sender, EventArgs e)
        {

        }

        private void label11_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The handler wired to the status combo: the audit date picker and its label are shown
        /// only for FormId 1009 with index 0, "Audited".
        /// </summary>
        private void cbReportStatus_SelectedIndexChanged_1(object sender, EventArgs e)
        {
            if (FormId == 1009)
            {
                if (cbReportStatus.SelectedIndex == 0)
                {
                    label15.Visible = true;
                    dtpDateOfAudit.Visible = true;

                }
                else
                {
                    label15.Visible = false;
                    dtpDateOfAudit.Visible = false;
                }

            }
            else
            {
                label15.Visible = false;
                dtpDateOfAudit.Visible = false;
            }
        }

        private void lblCatOfBank_Click(object sender, EventArgs e)
        {

        }

        private void label9_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Copies CRILC_Input File.xlsx from the repository's Sample Files folder into the chosen
        /// folder, replacing a file of the same name. Failures are logged to the database and
        /// reported.
        /// </summary>
        private void LnkCRILCsamplefile_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                string SourcePath = System.Configuration.ConfigurationSettings.AppSettings["RepositoryPath"] + "\\Sample Files\\CRILC_Input File.xlsx";

                var result = folderBrowserDialog1.ShowDialog();
                if (result == DialogResult.OK)
                {
                    string DestinationPath = folderBrowserDialog1.SelectedPath + "\\CRILC_Input File.xlsx";
                    if (File.Exists(DestinationPath))
                    {
                        File.Delete(DestinationPath);
                    }
                    File.Copy(SourcePath, DestinationPath);
                    MessageBox.Show("File Saved successfully...!!!", "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else if (result == DialogResult.Cancel)
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                ClsLogger log = new ClsLogger();
                log.fnLogErrorInDB(ex.Message.ToString(), "frmCreateInstance - LnkCRILCsamplefile_LinkClicked", ex);
                MessageBox.Show("Error in Saving Sample file. please check error log for more details", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Copies GALVOVEL_Input File.xls the same way, replacing a file of the same name in the
        /// chosen folder.
        /// </summary>
        private void LnkRLCsamplefile_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                string SourcePath = ConfigurationSettings.AppSettings["RepositoryPath"] + "\\Sample Files\\GALVOVEL_Input File.xls";

                var result = folderBrowserDialog1.ShowDialog();
                if (result == DialogResult.OK)
                {
                    string DestinationPath = folderBrowserDialog1.SelectedPath + "\\GALVOVEL_Input File.xls";
                    if (File.Exists(DestinationPath))
                    {
                        File.Delete(DestinationPath);
                    }
                    File.Copy(SourcePath, DestinationPath);
                    MessageBox.Show("File Saved successfully...!!!", "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else if (result == DialogResult.Cancel)
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                ClsLogger log = new ClsLogger();
                log.fnLogErrorInDB(ex.Message.ToString(), "frmCreateInstance - LnkCRILCsamplefile_LinkClicked", ex);
                MessageBox.Show("Error in Saving Sample file. please check error log for more details", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void label3_Click(object sender, EventArgs e)
        {

        }

        private void txtUploadFile_TextChanged(object sender, EventArgs e)
        {

        }

        private void LblUploadExcel_Click(object sender, EventArgs e)
        {

        }
    }
}
