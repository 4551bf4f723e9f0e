/*
 * Drives the login form and the create-instance window through their own event handlers on the
 * repository copied into the test output. Controls are found by name, handlers are invoked by
 * reflection, and the dialog texts they raise are collected, so each assertion checks the message
 * a user would see. Most tests open a fresh window, change one entry and close it. Some change
 * shared state: the provider 1016 row, the admin user's hint question, sample copies, a
 * placeholder instance file and an extra schema folder. A test that changes shared state either
 * resets it or relies on the window to restore it.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using ClosedXML.Excel;
using WebiDEAL.Models;
using Xunit;
using static LorriRio.Tests.Dialogs;
using static LorriRio.Tests.MainWindow;

namespace LorriRio.Tests
{
    /// <summary>
    /// The login and the main window driven through their own handlers, on the copy
    /// of the repository folder in the test output.
    /// </summary>
    public class MainWindowTests
    {
        [Fact]
        public void LoginRefusesEmptyAndWrongAndAcceptsTheShippedUser()
        {
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            FrmLogin login = new FrmLogin();
            Get<TextBox>(login, "txtLoginId").Text = "admin";
            // Only the login id is set, so the empty-field check answers first.
            Assert.Equal("Please enter Login Id and Password", Answer(() => Call(login, "btnLogin_Click", null, EventArgs.Empty)).Single());
            Get<TextBox>(login, "txtPassword").Text = "wrong";
            Assert.Equal("Invalid Login Id or Password", Answer(() => Call(login, "btnLogin_Click", null, EventArgs.Empty)).Single());
            Get<TextBox>(login, "txtPassword").Text = "admin123";
            // The admin/admin123 pair raises no message, sets DialogResult to OK and stores the id
            // in the static FrmLogin.UserId.
            Assert.Empty(Answer(() => Call(login, "btnLogin_Click", null, EventArgs.Empty)));
            Assert.Equal(DialogResult.OK, login.DialogResult);
            Assert.Equal("admin", FrmLogin.UserId);
        }

        [Fact]
        public void MainWindowLoadsReturnsBankUserAndKeepsProvider1016()
        {
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            ClsProviderModel provider = new ClsProviderModel().FunPubSelectProviders("1016");
            provider.PropPubStrConnectionString = "server=elsewhere";
            // Provider 1016's stored connection string is changed before the window opens.
            provider.FunPubUpdateProvider(1016);
            FrmCreateInstance f = Open();
            // The return list holds exactly these two entries in this order, compared by their
            // display text.
            Assert.Equal(new[] { "GALVOVEL", "CRILC" }, Get<ComboBox>(f, "cbReturn").Items.Cast<object>().Select(i => Get<ComboBox>(f, "cbReturn").GetItemText(i)));
            Assert.Equal("417", Get<TextBox>(f, "txtBankCode").Text);
            Assert.StartsWith("User:-admin", Get<Label>(f, "lblLoginName").Text);
            // After the window has loaded, the stored string again equals MySqlConnStr, so opening
            // the window puts provider 1016 back to the configured connection.
            Assert.Equal(ConfigurationManager.AppSettings["MySqlConnStr"], new ClsProviderModel().FunPubSelectProviders("1016").PropPubStrConnectionString);
            f.Close();
        }

        [Fact]
        public void ChoosingAReturnSetsItsFieldsVersionAndSampleLink()
        {
            FrmCreateInstance f = Open();
            // Choosing 1011 by value takes the version from the CRILCVersion setting, shows the
            // CRILC sample link and hides the bank address box.
            Get<ComboBox>(f, "cbReturn").SelectedValue = 1011;
            Assert.Equal(ConfigurationManager.AppSettings["CRILCVersion"], Get<TextBox>(f, "txtReturnVersion").Text);
            Assert.True(Get<LinkLabel>(f, "LnkCRILCsamplefile").Visible);
            Assert.False(Get<TextBox>(f, "txtBankAddress").Visible);
            // Switching to 1009 changes the version and swaps the sample links.
            Get<ComboBox>(f, "cbReturn").SelectedValue = 1009;
            Assert.Equal(ConfigurationManager.AppSettings["GALVOVELVersion"], Get<TextBox>(f, "txtReturnVersion").Text);
            Assert.True(Get<LinkLabel>(f, "LnkRLCsamplefile").Visible);
            Assert.False(Get<LinkLabel>(f, "LnkCRILCsamplefile").Visible);
            f.Close();
        }

        [Fact]
        public void BrowseTakesAWorkbookAndRefusesAnotherFile()
        {
            FrmCreateInstance f = Open();
            string workbook = Path.GetFullPath("Repository/Sample Files/CRILC_Input File.xlsx"), text = Path.GetFullPath("not-a-workbook.txt");
            File.WriteAllText(text, "x");
            // Given a workbook path, the upload handler raises no message and fills txtUploadFile.
            Assert.Empty(Answer(() => Call(f, "BtnUpload_Click", null, EventArgs.Empty), workbook));
            Assert.Equal(workbook, Get<TextBox>(f, "txtUploadFile").Text);
            // Given a text file, the handler refuses it and clears the box instead of keeping the
            // earlier workbook.
            Assert.Equal("Please Upload Valid Excel File", Answer(() => Call(f, "BtnUpload_Click", null, EventArgs.Empty), text).Single());
            Assert.Equal("", Get<TextBox>(f, "txtUploadFile").Text);
            f.Close();
        }

        [Fact]
        public void SampleFileIsCopiedIntoTheChosenFolderReplacingAnOlderCopy()
        {
            FrmCreateInstance f = Open();
            string folder = Path.GetFullPath("samples"), copy = Path.Combine(folder, "GALVOVEL_Input File.xls");
            Directory.CreateDirectory(folder);
            // An older file of the same name is put in place so the copy has to replace it.
            File.WriteAllText(copy, "older copy");
            // The target folder is taken from the window's folder browser.
            Get<FolderBrowserDialog>(f, "folderBrowserDialog1").SelectedPath = folder;
            Assert.Equal("File Saved successfully...!!!", Answer(() => Call(f, "LnkRLCsamplefile_LinkClicked", null, null)).Single());
            // Identical bytes show the older copy was overwritten by the shipped sample.
            Assert.Equal(File.ReadAllBytes("Repository/Sample Files/GALVOVEL_Input File.xls"), File.ReadAllBytes(copy));
            f.Close();
        }

        [Fact]
        public void HintQuestionIsSavedForTheLoggedInUser()
        {
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            // No login runs in this test, so the static user id is set directly.
            FrmLogin.UserId = "admin";
            FrmSetHintQuestion hint = new FrmSetHintQuestion();
            // Index 1 is saved as question id 2.
            Get<ComboBox>(hint, "cbQuestion").SelectedIndex = 1;
            // The apostrophe in the answer must be stored and read back as typed.
            Get<TextBox>(hint, "txtAnswer").Text = "St. Mary's";
            Assert.Equal("Hint question saved successfully", Answer(() => Call(hint, "btnSave_Click", null, EventArgs.Empty)).Single());
            ClsUserModel user = new ClsUserModel().FunPubEnLiSelectUser().Single(u => u.PropPubStrLoginId == "admin");
            Assert.Equal(2, user.PropPubIntQuestionId);
            Assert.Equal("St. Mary's", user.PropPubStrAnswer);
            // Setting the question id back to 0 clears the hint question for later runs. The
            // answer text stays stored.
            user.PropPubIntQuestionId = 0;
            user.FunPubUpdate();
        }

        [Fact]
        public void EachMissingOrWrongEntryGetsItsMessage()
        {
            // quarterEnd is a valid 1009 period end. future is 31 March of next year, which is
            // always after today.
            DateTime quarterEnd = new DateTime(2026, 9, 30), future = new DateTime(DateTime.Today.Year + 1, 3, 31);
            // Each case breaks one entry of a form otherwise valid for 1009. 31-Aug-2026 is not a
            // valid period end for 1009. The future case moves the audit date along with it so the
            // audit-date check does not answer first. 29-Nov-2026 is not the end of the month
            // required for 1011. Nil reporting set to index 0 with no file asks for an input file.
            var cases = new List<Tuple<Action<FrmCreateInstance>, string>>
            {
                Tuple.Create<Action<FrmCreateInstance>, string>(f => Get<TextBox>(f, "txtBankName").Text = "", "Please enter bank name"),
                Tuple.Create<Action<FrmCreateInstance>, string>(f => Get<TextBox>(f, "txtBankCode").Text = "", "Please enter bank code"),
                Tuple.Create<Action<FrmCreateInstance>, string>(f => Get<TextBox>(f, "txtBankAddress").Text = "", "Please enter Bank Address"),
                Tuple.Create<Action<FrmCreateInstance>, string>(f => Get<TextBox>(f, "txtReturnVersion").Text = "", "Please enter Return Version"),
                Tuple.Create<Action<FrmCreateInstance>, string>(f => Get<DateTimePicker>(f, "dtpDateOfAudit").Value = quarterEnd.AddDays(-1), "Date of Audit should be greater than Reporting Date."),
                Tuple.Create<Action<FrmCreateInstance>, string>(f => Get<TextBox>(f, "txtASName").Text = "", "Please enter Authorised Signatory Name"),
                Tuple.Create<Action<FrmCreateInstance>, string>(f => Get<TextBox>(f, "txtDesignation").Text = "", "Please enter Designation"),
                Tuple.Create<Action<FrmCreateInstance>, string>(f => Get<TextBox>(f, "txtMobileNo").Text = "", "Please enter Mobile No"),
                Tuple.Create<Action<FrmCreateInstance>, string>(f => Get<TextBox>(f, "txtLandlineNo").Text = "", "Please enter Landline No"),
                Tuple.Create<Action<FrmCreateInstance>, string>(f => Get<TextBox>(f, "txtMobileNo").Text = "98765-4321", "Please enter Valid Mobile No"),
                Tuple.Create<Action<FrmCreateInstance>, string>(f => Get<TextBox>(f, "txtLandlineNo").Text = "022 2266", "Please enter Valid Landline No"),
                Tuple.Create<Action<FrmCreateInstance>, string>(f => Get<TextBox>(f, "txtEmailId").Text = "", "Please enter Email Id"),
                Tuple.Create<Action<FrmCreateInstance>, string>(f => Get<DateTimePicker>(f, "dtpReportPeriodEndDate").Value = new DateTime(2026, 8, 31), "Please select valid Report For the Period Ended"),
                Tuple.Create<Action<FrmCreateInstance>, string>(f => { Get<DateTimePicker>(f, "dtpReportPeriodEndDate").Value = future; Get<DateTimePicker>(f, "dtpDateOfAudit").Value = future; }, "Report For the Period Ended can't be greater than Current Date"),
                Tuple.Create<Action<FrmCreateInstance>, string>(f => { Get<ComboBox>(f, "cbReturn").SelectedValue = 1011; Get<DateTimePicker>(f, "dtpReportPeriodEndDate").Value = new DateTime(2026, 11, 29); },
                    "Report For the Period Ended should be the last date of reporting month"),
                Tuple.Create<Action<FrmCreateInstance>, string>(f => Get<ComboBox>(f, "cbNillReporting").SelectedIndex = 0, "Please upload valid input file"),
            };
            foreach (var check in cases)
            {
                FrmCreateInstance f = Open();
                // Fill gets no workbook, so only the broken entry can stop the handler.
                Fill(f, 1009, quarterEnd);
                check.Item1(f);
                // Only the first message shown is compared.
                Assert.Equal(check.Item2, Answer(() => Call(f, "btnGenerateInstance_Click", null, EventArgs.Empty)).First());
                f.Close();
            }
        }

        [Fact]
        public void AnInstanceOfTheSamePeriodAsksBeforeItGoesOn()
        {
            FrmCreateInstance f = Open();
            Fill(f, 1009, new DateTime(2026, 6, 30));
            Directory.CreateDirectory("Repository/Instance/1009");
            // The file name carries the return, bank code 417 and the 30-Jun-2026 period, which
            // together make an earlier instance for the same period.
            File.WriteAllText("Repository/Instance/1009/GALVOVEL_417_30-Jun-2026_01-07-26_10-00-00_Instance.xml", "<x/>");
            // No declines the prompt to create a new instance.
            List<string> texts = Answer(() => Call(f, "btnGenerateInstance_Click", null, EventArgs.Empty), null, DialogResult.No);
            Assert.Equal("Instance is already created for current Reporting Month.Do you want to create a new instance?", texts.Single());
            // After No, the BackgroundWorker is not running, so the generation never started.
            Assert.False(Get<System.ComponentModel.BackgroundWorker>(f, "BGWorker").IsBusy);
            f.Close();
        }

        [Fact]
        public void NilReportingGeneratesValidatesAndRendersEachReturn()
        {
            // A schema whose file name merely ends with CRILC.xsd is not taken for it.
            Directory.CreateDirectory("Repository/XBRLValidatorConf/old");
            // The copy keeps the CRILC schema text under a name ending in CRILC.xsd.
            File.Copy("Repository/XBRLValidatorConf/CRILC.xsd", "Repository/XBRLValidatorConf/old/OLDCRILC.xsd", true);
            // The returns run one after the other, each with a period end that is valid for it.
            foreach (var run in new[] { Tuple.Create(1011, new DateTime(2026, 11, 30)), Tuple.Create(1009, new DateTime(2026, 9, 30)) })
            {
                FrmCreateInstance f = Open();
                Fill(f, run.Item1, run.Item2);
                // A second click while the run is busy is ignored.
                List<string> texts = Generate(f, () => Call(f, "btnGenerateInstance_Click", null, EventArgs.Empty), DialogResult.Yes);
                Assert.Equal("Instance generated successfully", texts.Last());
                XElement log = XDocument.Load("Repository/XmlDataBase/InstanceLog.xml").Root.Elements("Row").Last(r => (string)r.Attribute("FormId") == run.Item1.ToString());
                Assert.Equal("11", (string)log.Attribute("Status"));
                // The staged data holds a code-6001 row carrying the signatory name the form was
                // filled with.
                Assert.Contains(XDocument.Load("Repository/XmlDataBase/" + run.Item1 + "/Staging.xml").Root.Elements("Row"), r => (string)r.Attribute("Code") == "6001" && (string)r.Attribute("Value") == "R K Sharma");
                Assert.True(File.Exists("Repository/Instance/" + run.Item1 + "/" + (string)log.Attribute("InstanceFile")));
                // CRILC renders into Repository/Render/1011 and GALVOVEL into its instance folder.
                string rendered = Directory.GetFiles(run.Item1 == 1011 ? "Repository/Render/1011" : "Repository/Instance/1009", (string)log.Attribute("RenderedExcel")).Single();
                using (XLWorkbook book = new XLWorkbook(rendered))
                {
                    Assert.Equal("Coastal Merchants Bank Ltd.", book.Worksheet("General Information").Cell("B6").GetString());
                    Assert.Equal("R K Sharma", book.Worksheet("Authorised Signatory").Cell("B4").GetString());
                }
                f.Close();
            }
            // Removes the extra schema copy.
            Directory.Delete("Repository/XBRLValidatorConf/old", true);
        }
    }
}
