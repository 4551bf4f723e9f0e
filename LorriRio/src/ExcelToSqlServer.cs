/*
 * Runs two one-off data loads from a WinForms form. The first reads deposit rows through
 * ClsSqlQuerys, turns each row into an array of strings and inserts them all into TblNrdCsr in one
 * SQL Server transaction. The second reads the Pan_Details sheet with exceldata and appends one
 * Row element per sheet row to an XML master file, then saves over that same file. The two loads
 * share no state; each opens and closes its own connection or file.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Data.SqlClient;
using CommonClass;
using System.Data.OleDb;
using System.Xml.Linq;

namespace LorriRio
{
    /// <summary>
    /// Utility form: loads sheet rows into TblNrdCsr and appends sheet rows to the XML master list.
    /// </summary>
    public class ExcelToSqlServer : Form
    {
        private System.Windows.Forms.Button BtnExcelToSql;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.ComponentModel.IContainer components = null;

        public ExcelToSqlServer()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The object arrays in QryList must follow ParamNames order exactly, because values are
        /// bound by index j.
        /// </summary>
        private void BtnExcelToSql_Click(object sender, EventArgs e)
        {
            List<object[]> QryList = new List<object[]>();
            String[] ParamNames = { "@Scheme", "@AccountType", "@OriginalMaturity", "@RemainingMaturity", "@CountrySWIFTCode", "@AccCurrencySWIFTcode", "@RecordTypeCode", "@RecordAmount", "@Code" };

            ClsSqlQuerys clsQry = new ClsSqlQuerys();
            // The loop below reads columns by position, not by alias. So only the order of the
            // selected columns matters: Code first, then F1 to F8. Rows past sheet row 5000 in the
            // H201206 range are not read.
            DataSet ds = clsQry.FunPubStaReturnDataSet(1012, "SELECT F9 as Code,F1 as Scheme,F2 as AccountType,F3 as OriginalMaturity"
                + "	,F4 as RemainingMaturity	,F5 as Country	,F6 as AccCurrency	,F7 as RecordTypeCode	,F8 as RecordAmount "
                + "from [H201206$A2:N5000]");
 
             // Each value goes through ToString, so DBNull cells become empty strings rather than
             // nulls in the insert.
             foreach (DataRow dr in ds.Tables[0].Rows)
            {
                 
                // Code is selected first (dr[0]) but goes last here to line up with "@Code" at the
                // end of ParamNames.
                QryList.Add(new object[] { dr[1].ToString(), dr[2].ToString(), dr[3].ToString(), dr[4].ToString(), dr[5].ToString(), dr[6].ToString(), dr[7].ToString(), dr[8].ToString(), dr[0].ToString() });
            }

            String strConnectionString = "Server=203.0.113.10\\RBI;Database=Ideal;User ID=<db-user>;Password=<db-password>;";

            SqlConnection conn=null;
            try
            {
                            conn = new SqlConnection(strConnectionString);

                if (conn.State == ConnectionState.Closed && conn != null)
                { conn.Open(); }
            }
            catch (Exception ex)
            {
                // The caller gets a new exception with only the message text; the original
                // exception is not attached as inner.
                throw new Exception("Connection Failed (" + ex.Message + ")");
            }

            // All rows go in one transaction, so one failed insert rolls back every row before the
            // error is rethrown.
            SqlTransaction oTransaction = conn.BeginTransaction();
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.Transaction = oTransaction;
            // Every inserted row gets the same fixed ReportingDate literal; it is not one of the
            // parameters.
            cmd.CommandText = "insert into TblNrdCsr(Scheme,AccountType,OriginalMaturity,RemainingMaturity,CountrySWIFTCode,AccCurrencySWIFTcode,RecordTypeCode,RecordAmount,Code,ReportingDate) values("
                + string.Join(",", ParamNames) + ",'2013-07-31')";


            try
            {
                // Rows are inserted in sheet order. An empty QryList still begins and commits a
                // transaction that inserts nothing.
                for (int i = 0; i < QryList.Count(); i++)
                {
                    {
                        // The same command is reused for each row, so the previous row's
                        // parameters must be cleared before binding new ones.
                        cmd.Parameters.Clear();
                        // AddWithValue infers each parameter's type from its value, and every
                        // value here is a string. So numeric columns such as RecordAmount are sent
                        // as text and converted by the server.
                        for (int j = 0; j < ParamNames.Length; j++)
                            cmd.Parameters.AddWithValue(ParamNames[j], QryList[i][j]);
                        cmd.ExecuteNonQuery();
                        
                    }

                }
                // Commit runs only after every row has succeeded.
                oTransaction.Commit();
            }
            catch (Exception ex)
            {
                try
                {
                    oTransaction.Rollback();
                }
                catch (Exception exRollback)
                {
                    // If the rollback also fails, the thrown exception carries the insert error's
                    // text and stack trace, with the rollback failure attached as inner.
                    throw new Exception(ex.Message + ex.StackTrace, exRollback);
                }
                // The insert error is rethrown as text only, message plus stack trace, with no
                // inner exception.
                throw new Exception(ex.Message + ex.StackTrace);
            }
            finally
            {
                // The connection is closed on both the commit and the rollback paths.
                if (conn.State == ConnectionState.Open) conn.Close();
            }
         
        }

        /// <summary>
        /// Reads the whole Pan_Details sheet through the Jet provider (.xls). The first row becomes
        /// the column names.
        /// </summary>
        public static DataSet exceldata(string filelocation)
        {
            System.Data.OleDb.OleDbDataAdapter excelda = new OleDbDataAdapter();
            String strconnectionstring = @"Provider=Microsoft.Jet.OLEDB.4.0; Data Source=" + filelocation + "; Extended Properties =Excel 8.0;";
            using (OleDbConnection excelcn = new OleDbConnection(strconnectionstring))
            {
                excelcn.Open();
                DataSet ds1 = new DataSet();
                System.Data.OleDb.OleDbCommand excelcmd = new System.Data.OleDb.OleDbCommand("SELECT *  from [Pan_Details$]", excelcn);
                excelda.SelectCommand = excelcmd;
                excelda.Fill(ds1);
                // Returning inside the using block still disposes the connection. The filled
                // DataSet stays usable because it holds its own copy of the rows.
                return ds1;
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {

        }

        private void button2_Click(object sender, EventArgs e)
        {
            // Only the first table of the returned set is read.
            DataSet ds = exceldata(@"C:\Users\operator\Desktop\GALVOVELMaster\Masters\panDetails.xls");
            XDocument xDocMas = XDocument.Load(@"C:\Users\operator\Desktop\GALVOVELMaster\Masters\panDetails.xml");
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                // Root must already contain a PANMaster element. Rows are appended with no
                // duplicate check, so each run adds the sheet again. Source columns map as 0
                // PanNo, 1 Name, 2 GroupName, 3 GroupPanNo.
                xDocMas.Root.Element("PANMaster").Add(new XElement("Row",
                    new XAttribute("PanNo", dr.ItemArray[0].ToString().Trim()),
                    new XAttribute("GroupPanNo", dr.ItemArray[3].ToString().Trim()),
                    new XAttribute("GroupName", dr.ItemArray[2].ToString().Trim()),
                    new XAttribute("Name", dr.ItemArray[1].ToString().Trim()
                    )));
            }
            // Saving to the file that was loaded writes back the whole document, including the
            // rows appended by this run.
            xDocMas.Save(@"C:\Users\operator\Desktop\GALVOVELMaster\Masters\panDetails.xml");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets out the three buttons and wires their Click handlers. Button labels and positions
        /// live only here.
        /// </summary>
        private void InitializeComponent()
        {
            this.BtnExcelToSql = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // BtnExcelToSql
            // 
            this.BtnExcelToSql.Location = new System.Drawing.Point(183, 70);
            this.BtnExcelToSql.Name = "BtnExcelToSql";
            this.BtnExcelToSql.Size = new System.Drawing.Size(131, 30);
            this.BtnExcelToSql.TabIndex = 0;
            this.BtnExcelToSql.Text = "Excel To Sql Server";
            this.BtnExcelToSql.UseVisualStyleBackColor = true;
            this.BtnExcelToSql.Click += new System.EventHandler(this.BtnExcelToSql_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(180, 114);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(131, 30);
            this.button1.TabIndex = 1;
            this.button1.Text = "Validate";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(183, 159);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(131, 30);
            this.button2.TabIndex = 2;
            this.button2.Text = "Excel To Xml Master";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // ExcelToSqlServer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(491, 258);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.BtnExcelToSql);
            this.Name = "ExcelToSqlServer";
            this.Text = "ExcelToSqlServer";
            this.ResumeLayout(false);
        }
    }
}
