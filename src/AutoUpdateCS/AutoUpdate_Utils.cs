namespace AutoUpdateCS
{
    using System;
    using System.Text;
    /// <summary>
    /// Helpers of the updater.
    /// </summary>
    public static class AutoUpdate_Utils
    {
        // --------------------------------------------------------------
        /// <summary>
        /// Makes a downloaded file's name safe to save: %-escapes decoded, characters not allowed in a file name replaced by '_'.
        /// </summary>
        /// <param name="sFileName">The name as the server or the URL gives it.</param>
        /// <returns>The name to save the file under.</returns>
        public static string SafeDownloadFilename(string sFileName)
        {
            StringBuilder sResult = new StringBuilder(Uri.UnescapeDataString(sFileName));
            for (int i = 0; i < sResult.Length; i++)
            {
                if (sResult[i] < ' ' || "\\/:*?\"<>|".IndexOf(sResult[i]) >= 0)
                {
                    sResult[i] = '_';
                }
            }
            return sResult.ToString();
        }
    }
}
