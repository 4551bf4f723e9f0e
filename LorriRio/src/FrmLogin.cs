/*
 * A fixed-size login dialog. The Login button, which Enter also presses, checks the typed id and
 * password against every user that ClsUserModel returns. On a match it stores the login id in the
 * static UserId and sets DialogResult.OK; Cancel and Esc set DialogResult.Cancel.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using WebiDEAL.Models;

namespace LorriRio
{
    /// <summary>
    /// Login against the users of the XML database. UserId holds the login id of the user who
    /// logged in; the main window and ClsLogger read it.
    /// </summary>
    public class FrmLogin : Form
    {
        public static string UserId = string.Empty;

        TextBox txtLoginId;
        TextBox txtPassword;
        Button btnLogin;
        Button btnCancel;

        public FrmLogin()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            Label lblLoginId = new Label { Text = "Login Id", Left = 20, Top = 23, Width = 80 };
            Label lblPassword = new Label { Text = "Password", Left = 20, Top = 58, Width = 80 };
            txtLoginId = new TextBox { Name = "txtLoginId", Left = 110, Top = 20, Width = 180 };
            txtPassword = new TextBox { Name = "txtPassword", Left = 110, Top = 55, Width = 180, PasswordChar = '*' };
            btnLogin = new Button { Name = "btnLogin", Text = "Login", Left = 110, Top = 95, Width = 85 };
            btnCancel = new Button { Name = "btnCancel", Text = "Cancel", Left = 205, Top = 95, Width = 85, DialogResult = DialogResult.Cancel };
            btnLogin.Click += new EventHandler(btnLogin_Click);
            this.Controls.AddRange(new Control[] { lblLoginId, lblPassword, txtLoginId, txtPassword, btnLogin, btnCancel });
            this.AcceptButton = btnLogin;
            this.CancelButton = btnCancel;
            this.ClientSize = new System.Drawing.Size(320, 140);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Login";
        }

        private void btnLogin_Click(object sender, EventArgs e)
        {
            // The id is trimmed but the password is not, so a password made only of spaces passes
            // this check and is compared as typed.
            if (txtLoginId.Text.Trim() == "" || txtPassword.Text == "")
            {
                MessageBox.Show("Please enter Login Id and Password", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Both values are compared with ==, so case matters, and the first matching user is
            // taken.
            ClsUserModel objUser = new ClsUserModel().FunPubEnLiSelectUser().Where(d => d.PropPubStrLoginId == txtLoginId.Text.Trim() && d.PropPubStrPassword == txtPassword.Text).FirstOrDefault();
            if (objUser == null)
            {
                MessageBox.Show("Invalid Login Id or Password", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // UserId keeps its earlier value whenever the login fails.
            UserId = objUser.PropPubStrLoginId;
            this.DialogResult = DialogResult.OK;
        }
    }
}
