/*
 * Stores a hint question and answer for the user named in FrmLogin.UserId, so a login must have
 * succeeded first. Save checks the input, finds that user among ClsUserModel's users, sets the
 * question number and the trimmed answer, writes them through FunPubUpdate and closes the dialog.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using WebiDEAL.Models;

namespace LorriRio
{
    /// <summary>
    /// Saves the logged-in user's hint question (its 1-based position in the list) and answer.
    /// </summary>
    public class FrmSetHintQuestion : Form
    {
        ComboBox cbQuestion;
        TextBox txtAnswer;
        Button btnSave;

        public FrmSetHintQuestion()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            Label lblQuestion = new Label { Text = "Question", Left = 20, Top = 23, Width = 80 };
            Label lblAnswer = new Label { Text = "Answer", Left = 20, Top = 58, Width = 80 };
            cbQuestion = new ComboBox { Name = "cbQuestion", Left = 110, Top = 20, Width = 260, DropDownStyle = ComboBoxStyle.DropDownList };
            cbQuestion.Items.AddRange(new object[] { "What is your mother's maiden name?", "What was the name of your first school?", "In which city were you born?" });
            txtAnswer = new TextBox { Name = "txtAnswer", Left = 110, Top = 55, Width = 260 };
            btnSave = new Button { Name = "btnSave", Text = "Save", Left = 285, Top = 95, Width = 85 };
            btnSave.Click += new EventHandler(btnSave_Click);
            this.Controls.AddRange(new Control[] { lblQuestion, lblAnswer, cbQuestion, txtAnswer, btnSave });
            this.ClientSize = new System.Drawing.Size(400, 140);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Set Hint Question";
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            if (cbQuestion.SelectedIndex < 0 || txtAnswer.Text.Trim() == "")
            {
                MessageBox.Show("Please select a question and enter its answer", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // First throws InvalidOperationException when FrmLogin.UserId is empty or matches no
            // user.
            ClsUserModel objUser = new ClsUserModel().FunPubEnLiSelectUser().Where(d => d.PropPubStrLoginId == FrmLogin.UserId).First();
            // Index 0 becomes question id 1, so the stored ids depend on the order of the three
            // Items added above.
            objUser.PropPubIntQuestionId = cbQuestion.SelectedIndex + 1;
            objUser.PropPubStrAnswer = txtAnswer.Text.Trim();
            objUser.FunPubUpdate();
            MessageBox.Show("Hint question saved successfully", "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
            this.Close();
        }
    }
}
