using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace LorriRio.Tests
{
    /// <summary>
    /// Answers the message boxes and dialogs that the program shows while an action runs, on
    /// whatever thread shows them: a message box gets the next answer (OK when none is left) and
    /// its text is recorded; an open-file dialog gets FilePath and Open; a folder dialog gets
    /// FilePath when one is given (else it keeps its preset path) and OK.
    /// </summary>
    static class Dialogs
    {
        public static List<string> Answer(Action act, string FilePath = null, params DialogResult[] answers)
        {
            List<string> texts = new List<string>();
            HashSet<Form> seen = new HashSet<Form>();
            Queue<DialogResult> queue = new Queue<DialogResult>(answers);
            using (new System.Threading.Timer(_ =>
            {
                try
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToList().Where(f => f.IsHandleCreated && f.Visible && !seen.Contains(f)))
                    {
                        seen.Add(f);
                        if (f.GetType().Name == "MessageBoxForm")
                        {
                            lock (texts) texts.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
                            DialogResult result = queue.Count > 0 ? queue.Dequeue() : DialogResult.OK;
                            f.BeginInvoke((Action)(() => f.DialogResult = result));
                        }
                        else if (f.GetType().Name == "DialogForm")
                            f.BeginInvoke((Action)(() =>
                            {
                                if (FilePath != null && Get<CommonDialog>(f, "owner") is FolderBrowserDialog folder)
                                    folder.SelectedPath = FilePath;
                                foreach (ComboBox name in f.Controls.OfType<ComboBox>().Where(c => c.DropDownStyle == ComboBoxStyle.DropDown))
                                    name.Text = FilePath;
                                f.Controls.OfType<Button>().First(b => b.Text == "OK" || b.Text == "Open").PerformClick();
                            }));
                    }
                }
                catch (InvalidOperationException) { }
            }, null, 300, 300))
                act();
            return texts;
        }

        public static T Get<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).GetValue(o);
        }

        public static object Call(object o, string name, params object[] args)
        {
            return o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(o, args);
        }
    }
}
