using System;
using Microsoft.Win32;
using System.Windows.Forms;

namespace IEZoneAnalyzer3
{

    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Visual styles must be enabled before any window is created for the themed controls
            // to take effect.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run( new IEZoneAnalyzerMainDlg() );
        }
    }
}
