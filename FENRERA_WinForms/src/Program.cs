using System;
using System.Windows.Forms;

namespace FENRERA_WinForms
{
    /// <summary>
    /// Starts the program.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// Points the stored connection string at the data file, then runs the main window.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            ApplicationSettings.UpdateConfigurationManagerFromSettings();
            Application.Run(new FormMain());
        }
    }
}
