/*
 * Sets up Windows Forms rendering, builds the Main form and runs its message loop on a
 * single-threaded apartment thread.
 */
using System;
using System.Windows.Forms;

namespace telleVik
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            // This must run before any window is created, so it comes before Main is constructed;
            // called later, it throws InvalidOperationException.
            Application.SetCompatibleTextRenderingDefault(false);
            Main mainForm = new Main();
            /* Main closes itself when another copy is already running */
            if (!mainForm.IsDisposed)
            {
                Application.Run(mainForm);
            }
        }
    }
}
