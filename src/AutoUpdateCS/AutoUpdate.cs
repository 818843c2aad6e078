namespace AutoUpdateCS
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Net;
    using System.Windows.Forms;
    /// <summary>
    /// The start-up updater: downloads the files that the update server's list names anew and installs them into the program's folder.
    /// </summary>
    public static class AutoUpdate
    {
        // --------------------------------------------------------------
        /// <summary>
        /// What UpdateFiles did.
        /// </summary>
        public enum UpdateStatus
        {
            /// <summary>Files were installed: restart the program.</summary>
            Pass,
            /// <summary>Nothing new on the update server.</summary>
            NothingNew,
            /// <summary>The update failed or was cancelled; nothing was installed.</summary>
            Fail
        }
        // --------------------------------------------------------------
        /// <summary>
        /// The name of the list on the update server, one line per file: name;version. Its copy from the last update is kept in the program's folder.
        /// </summary>
        public static string UpdateFileName = "Update.txt";
        /// <summary>
        /// The URL of the update server's folder.
        /// </summary>
        public static string RemotePath = string.Empty;
        // --------------------------------------------------------------
        /// <summary>
        /// Downloads the files that are new or whose version differs from the last update, in the download window, and installs them into the program's folder.
        /// </summary>
        /// <param name="sRemotePath">The URL of the update server's folder, ending in '/'.</param>
        /// <param name="bDebug">When true, the reason of a failure is shown in a message box.</param>
        /// <returns>Pass when files were installed, NothingNew, or Fail.</returns>
        public static UpdateStatus UpdateFiles(string sRemotePath, bool bDebug)
        {
            string sTempFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            try
            {
                string sAppFolder = AppDomain.CurrentDomain.BaseDirectory;
                string sLocalList = Path.Combine(sAppFolder, UpdateFileName);
                string sRemoteList;
                using (WebClient oClient = new WebClient())
                {
                    sRemoteList = oClient.DownloadString(sRemotePath + UpdateFileName);
                }
                Dictionary<string, string> aInstalled = ReadList(File.Exists(sLocalList) ? File.ReadAllText(sLocalList) : string.Empty);
                List<string> aNames = new List<string>();
                foreach (KeyValuePair<string, string> aFile in ReadList(sRemoteList))
                {
                    if (!aInstalled.ContainsKey(aFile.Key) || aInstalled[aFile.Key] != aFile.Value)
                    {
                        aNames.Add(aFile.Key);
                    }
                }
                if (aNames.Count == 0)
                {
                    return UpdateStatus.NothingNew;
                }
                // --------------------------------------------------------------
                Directory.CreateDirectory(sTempFolder);
                using (ProgressDownloader frmDownloader = new ProgressDownloader())
                {
                    foreach (string sName in aNames)
                    {
                        frmDownloader.FilesToDownload.Add(sRemotePath + sName);
                    }
                    frmDownloader.PathToSaveTo = sTempFolder;
                    if (frmDownloader.ShowDialog() != DialogResult.OK)
                    {
                        throw new Exception("The download was cancelled or a file could not be downloaded.");
                    }
                }
                // --------------------------------------------------------------
                foreach (string sName in aNames)
                {
                    string sTarget = Path.Combine(sAppFolder, sName);
                    if (File.Exists(sTarget))
                    {
                        // The running program's own files may be replaced: move them aside first.
                        File.Delete(sTarget + ".old");
                        File.Move(sTarget, sTarget + ".old");
                    }
                    File.Move(Path.Combine(sTempFolder, AutoUpdate_Utils.SafeDownloadFilename(sName)), sTarget);
                }
                File.WriteAllText(sLocalList, sRemoteList);
                return UpdateStatus.Pass;
            }
            catch (Exception e)
            {
                if (bDebug)
                {
                    MessageBox.Show("The update failed:\r\n\r\n" + e.Message, "FenroRia! - Auto-Update", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                return UpdateStatus.Fail;
            }
            finally
            {
                try
                {
                    Directory.Delete(sTempFolder, true);
                }
                catch
                {
                }
            }
        }
        // --------------------------------------------------------------
        /// <summary>
        /// Reads an update list: one line per file, name;version.
        /// </summary>
        private static Dictionary<string, string> ReadList(string sList)
        {
            Dictionary<string, string> aFiles = new Dictionary<string, string>();
            foreach (string sLine in sList.Split('\n'))
            {
                string[] aParts = sLine.Trim().Split(';');
                if (aParts[0].Trim().Length > 0)
                {
                    aFiles[aParts[0].Trim()] = (aParts.Length > 1) ? aParts[1].Trim() : string.Empty;
                }
            }
            return aFiles;
        }
    }
}
