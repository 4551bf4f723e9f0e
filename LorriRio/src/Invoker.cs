using System;
using System.Windows.Forms;

namespace LorriRio
{
    /// <summary>
    /// Shows a common dialog for the background worker and returns its result. The dialog is shown
    /// on the thread of the program's first window, as a dialog shown on a thread of its own hangs
    /// under Mono once its tree scrolls.
    /// </summary>
    public class Invoker
    {
        public CommonDialog InvokeDialog;

        public Invoker(CommonDialog dialog)
        {
            InvokeDialog = dialog;
        }

        public DialogResult Invoke()
        {
            Form MainForm = Application.OpenForms[0];
            return (DialogResult)MainForm.Invoke(new Func<DialogResult>(() => InvokeDialog.ShowDialog(MainForm)));
        }
    }
}
