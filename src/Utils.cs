using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;

/// <summary>
/// Provides the program's settings, web requests and string helpers.
/// </summary>
public static class Utils {
    /// <summary>
    /// How long PageFetch waits for a server, in milliseconds.
    /// </summary>
    private const int iPageFetchTimeout = 10000;

    /// <summary>
    /// The folder of the program's exe, without a trailing separator.
    /// </summary>
    public static string AppFolder {
        get { return Path.GetDirectoryName(typeof(Utils).Assembly.Location); }
    }

    /// <summary>
    /// Opens the program's own config file (FenroRia.exe.config), also when the program runs inside another host.
    /// </summary>
    private static Configuration OpenConfig() {
        return ConfigurationManager.OpenExeConfiguration(typeof(Utils).Assembly.Location);
    }

    /// <summary>
    /// Returns a value from the appSettings of the program's config file.
    /// </summary>
    /// <param name="sKey">The setting's key.</param>
    /// <returns>The value, or an empty string when the key is absent.</returns>
    public static string GetAppSetting(string sKey) {
        KeyValueConfigurationElement oSetting = OpenConfig().AppSettings.Settings[sKey];
        if (oSetting == null || oSetting.Value == null)
            return string.Empty;
        return oSetting.Value;
    }

    /// <summary>
    /// Writes a value into the appSettings of the program's config file, adding the key when absent.
    /// </summary>
    /// <param name="sKey">The setting's key.</param>
    /// <param name="sValue">The new value.</param>
    public static void SetAppSetting(string sKey, string sValue) {
        Configuration oConfig = OpenConfig();
        if (oConfig.AppSettings.Settings[sKey] == null)
            oConfig.AppSettings.Settings.Add(sKey, sValue);
        else
            oConfig.AppSettings.Settings[sKey].Value = sValue;
        oConfig.Save(ConfigurationSaveMode.Modified);
    }

    /// <summary>
    /// Fetches a web page with HTTP GET.
    /// </summary>
    /// <param name="sURL">The page's URL.</param>
    /// <returns>The body as text, "[timeout]" when the server does not answer in time, or "[exception: message]" on any other failure.</returns>
    public static string PageFetch(string sURL) {
        try {
            HttpWebRequest oRequest = (HttpWebRequest)WebRequest.Create(sURL);
            oRequest.Timeout = iPageFetchTimeout;
            oRequest.ReadWriteTimeout = iPageFetchTimeout;
            using (WebResponse oResponse = oRequest.GetResponse())
            using (StreamReader oReader = new StreamReader(oResponse.GetResponseStream())) {
                return oReader.ReadToEnd();
            }
        } catch (WebException e) {
            if (e.Status == WebExceptionStatus.Timeout)
                return "[timeout]";
            return "[exception: " + e.Message + "]";
        } catch (Exception e) {
            return "[exception: " + e.Message + "]";
        }
    }

    /// <summary>
    /// Splits a string at each delimiter, dropping empty pieces.
    /// </summary>
    /// <param name="s">The string to split.</param>
    /// <param name="sDelimiter">The delimiter.</param>
    /// <returns>The pieces; an empty array for empty input.</returns>
    public static string[] SubStrings(string s, string sDelimiter) {
        return Split(s, sDelimiter, StringSplitOptions.RemoveEmptyEntries);
    }

    /// <summary>
    /// Splits a string at each delimiter, keeping empty pieces.
    /// </summary>
    /// <param name="s">The string to split.</param>
    /// <param name="sDelimiter">The delimiter.</param>
    /// <returns>The pieces; an empty array for empty input.</returns>
    public static string[] SubStringsDups(string s, string sDelimiter) {
        return Split(s, sDelimiter, StringSplitOptions.None);
    }

    private static string[] Split(string s, string sDelimiter, StringSplitOptions eOptions) {
        if (string.IsNullOrEmpty(s))
            return new string[0];
        return s.Split(new string[] { sDelimiter }, eOptions);
    }

    /// <summary>
    /// Converts a string to an integer.
    /// </summary>
    /// <param name="s">The text, whitespace around it allowed.</param>
    /// <returns>The integer, or 0 when the text is not a number.</returns>
    public static int CInt(string s) {
        int iResult;
        if (s != null && int.TryParse(s.Trim(), out iResult))
            return iResult;
        return 0;
    }

    /// <summary>
    /// Returns the bytes of a string.
    /// </summary>
    /// <param name="s">The string.</param>
    /// <returns>Its UTF-8 bytes.</returns>
    public static byte[] StrToBytes(string s) {
        return Encoding.UTF8.GetBytes(s);
    }
}
