using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using static LorriRio.Tests.Dialogs;

namespace LorriRio.Tests
{
    /// <summary>The main window as a user drives it, on the copy of the repository folder in the test output.</summary>
    static class MainWindow
    {
        public static FrmCreateInstance Open()
        {
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            FrmLogin.UserId = "admin";
            FrmCreateInstance f = new FrmCreateInstance();
            f.Show();
            Application.DoEvents();
            return f;
        }

        /// <summary>Entries that pass every check of Generate Instance, for a nil return.</summary>
        public static void Fill(FrmCreateInstance f, int returnId, DateTime periodEnd)
        {
            Get<ComboBox>(f, "cbReturn").SelectedValue = returnId;
            Get<ComboBox>(f, "cbNillReporting").SelectedIndex = 1;
            Get<ComboBox>(f, "cbReportStatus").SelectedIndex = 0;
            Get<DateTimePicker>(f, "dtpReportPeriodEndDate").Value = periodEnd;
            Get<DateTimePicker>(f, "dtpDateOfAudit").Value = periodEnd.AddDays(20);
            foreach (var entry in new Dictionary<string, string> { { "txtBankName", "Coastal Merchants Bank Ltd." }, { "txtBankCode", "417" }, { "txtBankAddress", "12 Harbour Road" },
                { "txtReturnVersion", "1.0" }, { "txtASName", "R K Sharma" }, { "txtDesignation", "Chief Manager" }, { "txtMobileNo", "9876543210" },
                { "txtLandlineNo", "02222661234" }, { "txtEmailId", "rk@example.com" } })
                Get<TextBox>(f, entry.Key).Text = entry.Value;
        }

        /// <summary>Fills the entries for the input workbook (no nil reporting).</summary>
        public static void Fill(FrmCreateInstance f, int returnId, DateTime periodEnd, string book)
        {
            Fill(f, returnId, periodEnd);
            Get<ComboBox>(f, "cbNillReporting").SelectedIndex = 0;
            Get<TextBox>(f, "txtUploadFile").Text = book;
        }

        /// <summary>Clicks Generate Instance and waits for the run, answering a folder dialog with "Saved" in the test output; returns the messages shown.</summary>
        public static List<string> Generate(FrmCreateInstance f, params DialogResult[] answers)
        {
            return Generate(f, () => { }, answers);
        }

        /// <summary>As Generate, with whileBusy done right after the click, while the run is busy.</summary>
        public static List<string> Generate(FrmCreateInstance f, Action whileBusy, params DialogResult[] answers)
        {
            BackgroundWorker worker = Get<BackgroundWorker>(f, "BGWorker");
            return Answer(() =>
            {
                Call(f, "btnGenerateInstance_Click", null, EventArgs.Empty);
                whileBusy();
                while (worker.IsBusy) { Application.DoEvents(); Thread.Sleep(50); }
            }, Directory.CreateDirectory("Saved").FullName, answers);
        }

        /// <summary>Runs SQL with @p0.. parameters against the program's MySQL; the rows of its last result, fields joined by '|'.</summary>
        public static string[] Rows(string sql, params object[] values)
        {
            using (MySqlConnection con = new MySqlConnection(ConfigurationManager.AppSettings["MySqlConnStr"]))
            using (MySqlCommand cmd = new MySqlCommand(sql, con))
            {
                for (int i = 0; i < values.Length; i++)
                    cmd.Parameters.AddWithValue("@p" + i, values[i]);
                DataTable dt = new DataTable();
                new MySqlDataAdapter(cmd).Fill(dt);
                return dt.Rows.Cast<DataRow>().Select(r => string.Join("|", r.ItemArray)).ToArray();
            }
        }
    }
}
