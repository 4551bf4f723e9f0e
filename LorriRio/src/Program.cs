/*
 * Starts the program with a modal login and then runs the instance-creation window as the message
 * loop's main form; any login result other than OK ends the program.
 */
using System;
using System.Windows.Forms;

namespace LorriRio
{
    static class Program
    {
        /// <summary>
        /// The main window opens only after a good login.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            // This must run before any window is created, so it comes ahead of the login dialog.
            Application.SetCompatibleTextRenderingDefault(false);
            using (FrmLogin objLogin = new FrmLogin())
            {
                if (objLogin.ShowDialog() != DialogResult.OK)
                    return;
            }
            Application.Run(new FrmCreateInstance());
        }
    }
}
