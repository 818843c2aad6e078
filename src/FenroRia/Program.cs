using System;
using System.Windows.Forms;
using AutoUpdateCS;

namespace FenroRia
{
    static class Program
    {
        #region Main
        
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            // Must run before any window is created, or it throws.
            Application.SetCompatibleTextRenderingDefault(false);

            // Exceptions from the update check are swallowed, so the application still starts.
            try
            {
                // Assign the update text file
                AutoUpdate.UpdateFileName = "Update.txt";
                // Assign the URL to the RemotePath of the AutoUpdate attribute of the application
                AutoUpdate.RemotePath = "http://updates.example/AutoUpdate/";
                // Check for update
                if (AutoUpdate.UpdateFiles(AutoUpdate.RemotePath, Utils.GetAppSetting("AutoUpdateDebug") == "True") == AutoUpdate.UpdateStatus.Pass)
                {
                    // On Pass the process relaunches; returning stops this instance also opening
                    // frmMain.
                    System.Windows.Forms.Application.Restart();
                    return;
                }
            }
            catch{}

            // Run the application 
            Application.Run( new frmMain() );
        }
        
        #endregion
    }
}
