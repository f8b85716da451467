using torsaFen.Forms.Dialogs;
using System;
using System.Windows.Forms;

namespace torsaFen
{
    static class Program
    {

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            // Must run before the first window is created; afterwards it throws
            // InvalidOperationException, so keep it ahead of the splash screen.
            Application.SetCompatibleTextRenderingDefault(false);

            try
            {
                foreach (string arg in args)
                {
                    if (arg == null) continue;
                }
            }
            catch { }
           
            // Show the Splash Screen
            Application.Run(new SplashScreenEx());
        }
    }
}
