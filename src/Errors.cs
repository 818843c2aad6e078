/*
 * Formats exceptions into plain-text reports and HTML fragments, and writes them or plain messages
 * to the event log named by the EventLogName app setting. ErrorHandler and ErrorHandler_NoWait
 * build the text report with GetAllErrorDetails, derive the event source from it with
 * GetFileFromExceptionText, and attach the exception's Data entries as binary data. ErrorHandler
 * then returns the HTML built by ErrorDetails. Failures inside each event-log write are caught and
 * dropped, and EventLogMessage hands its own failures back to ErrorHandler. WantReport lets
 * callers drop exception types that need not be shown.
 */
using System;
using System.Windows.Forms;
using System.Linq;
using System.Net.Mail;
using System.Diagnostics;
using System.Net;
using System.Collections.Generic;

/// <summary>
/// Provides methods to format exceptions and write them to the event log.
/// </summary>
public class Errors {
    /// <summary>
    /// This class is never instantiated.
    /// </summary>
    private Errors() {
    }

    /// <summary>
    /// Returns the filename from the original web source file from the exception text.
    /// </summary>
    /// <param name="s">Exception.ToString()</param>
    /// <returns></returns>
    public static string GetFileFromExceptionText(string s) {
        // The fallback is returned unchanged if the text lacks the LocalPath setting or ".cs", or
        // if any step throws, for example when ".cs" occurs before the path and Substring gets a
        // negative length.
        string sReturn = "<unknown>";
        try {
            if (!s.Contains(Utils.GetAppSetting("LocalPath")))
                return sReturn;
            if (!s.Contains(".cs"))
                return sReturn;
            sReturn = s.Substring(s.IndexOf(Utils.GetAppSetting("LocalPath")), s.IndexOf(".cs") - s.IndexOf(Utils.GetAppSetting("LocalPath")));
            sReturn = sReturn.Replace(Utils.GetAppSetting("LocalPath"), "");
            sReturn = sReturn.Replace("\\", "/");
        } catch { }
        return sReturn;
    }

    /// <summary>
    /// All exception processings should be sent to this handler.
    /// </summary>
    /// <param name="e">The exception to send.</param>
    /// <param name="bEventLog">When true, exception is written to the event log.</param>
    /// <param name="bPhoneHome">Not used.</param>
    /// <returns>Error message template</returns>
    public static string ErrorHandler(Exception e, bool bEventLog, bool bPhoneHome) {
        // The EventLog is created even when logging is off, and it is disposed at the end either
        // way.
        EventLog oEventLog = new EventLog();
        string sEmailSuccess = "success";

        if (bEventLog) {
            try {
                oEventLog.MachineName = Dns.GetHostName().ToUpper();
                // The source is the relative file path found in the report, or "<unknown>" when
                // none matches.
                oEventLog.Source = GetFileFromExceptionText(GetAllErrorDetails(e));
                oEventLog.Log = Utils.GetAppSetting("EventLogName");
                // Writes event ID 0 and category 0. Each Data entry becomes a "key: value" line,
                // and the lines are joined with CRLF and passed through Utils.StrToBytes as the
                // entry's raw data.
                oEventLog.WriteEntry(GetAllErrorDetails(e), EventLogEntryType.Error, 0, 0, Utils.StrToBytes(string.Join("\r\n", e.Data.Cast<System.Collections.DictionaryEntry>().Select(d => d.Key + ": " + d.Value).ToArray())));
            } catch { }
        }
        // Disposal is reached even when the write fails, because the try block above catches every
        // exception.
        oEventLog.Dispose();

        if (sEmailSuccess != "success") {
            return "--COULD NOT SEND EMAIL--" + "\r\n\r\n" + ErrorDetails(e);
        }
        return ErrorDetails(e);
    }

    /// <summary>
    /// All exception processings should be sent to this handler.
    /// </summary>
    /// <param name="e">The exception to be send.</param>
    public static void ErrorHandler_NoWait(Exception e, bool bEventLog, bool bPhoneHome) {
        // Runs the same steps as ErrorHandler on the calling thread but returns nothing, so no
        // HTML is built.
        EventLog oEventLog = new EventLog();

        if (bEventLog) {
            try {
                oEventLog.MachineName = Dns.GetHostName().ToUpper();
                oEventLog.Source = GetFileFromExceptionText(GetAllErrorDetails(e));
                oEventLog.Log = Utils.GetAppSetting("EventLogName");

                oEventLog.WriteEntry(GetAllErrorDetails(e), EventLogEntryType.Error, 0, 0, Utils.StrToBytes(string.Join("\r\n", e.Data.Cast<System.Collections.DictionaryEntry>().Select(d => d.Key + ": " + d.Value).ToArray())));
            } catch { }
        }
        oEventLog.Dispose();
    }

    private static string Version {
        get {
            string[] sArr = System.Windows.Forms.Application.ProductVersion.Split(new string[] { "." }, StringSplitOptions.RemoveEmptyEntries);
            return String.Format("{0:00000}{1:00000}{2:00000}{3:00000}", int.Parse(sArr[0]), int.Parse(sArr[1]), int.Parse(sArr[2]), int.Parse(sArr[3]));
        }
    }

    /// <summary>
    /// Writes a message to the event log.
    /// </summary>
    /// <param name="sSource"></param>
    /// <param name="eType"></param>
    /// <param name="sMessage"></param>
    public static void EventLogMessage(string sSource, EventLogEntryType eType, string sMessage) {
        EventLog oEventLog = new EventLog();

        // The source is used as given here, not derived from an exception.
        try {
            oEventLog.MachineName = Dns.GetHostName().ToUpper();
            oEventLog.Source = sSource;
            oEventLog.Log = Utils.GetAppSetting("EventLogName");
            oEventLog.WriteEntry(sMessage, eType, 0, 0, null);
        } catch (Exception e) {
            //write to event log that event messaging failed
            Errors.ErrorHandler(e, true, true);
        }
        oEventLog.Dispose();
    }

    /// <summary>
    /// Returns all exception values as a long descriptive string.
    /// </summary>
    /// <param name="e">The exception to parse.</param>
    /// <returns>  string exception text</returns>
    public static string GetAllErrorDetails(Exception e) {
        // Passing an empty list means the [PARAMETER] lines are never written.
        return GetAllErrorDetails(e, new List<object>());
    }


    /// <summary>
    /// Returns all exception values as a long descriptive string.
    /// Also prints out parameters passed in the failing method.
    /// </summary>
    /// <param name="e">The exception to parse.</param>
    /// <param name="oParams">SQL parameters that cause Data Provider Exceptions</param>
    /// <returns>string exception text</returns>
    public static string GetAllErrorDetails(Exception e, List<object> oParams) {
        string st = "";

        // When there is a deeper base exception, its report comes first. The recursion is one
        // level deep because a base exception is its own base.
        if (!e.GetBaseException().Equals(e)) {
            st += GetAllErrorDetails(e.GetBaseException());
            st += "\r\n";
            st += "\r\n";
        }

        // Sections are written in a fixed order: header, message, file, method, parameters, inner
        // exception, method details, data and stack trace.
        st += "-----------------------------------------------------------\r\n";
        st += "[EXCEPTION] " + e.GetType().ToString() + "\r\n";

        if (e.Message != null && e.Message.Length > 0) {
            st += "[MESSAGE]   " + e.Message + "\r\n";
        }

        // Every section has its own try block, so a failure in one keeps the text already built
        // and the sections after it.
        try {
            if (e.StackTrace != null && e.StackTrace.Length > 0 && e.TargetSite != null) {
                string sFile = string.Empty;

                foreach (string s in Utils.SubStringsDups(e.StackTrace.TrimEnd().Replace(" in c:\\", " in: C:\\"), "\r\n")) {
                    if (s.Contains(".cs:line ")) {
                        sFile = s.TrimEnd().Replace(".cs:line ", ".cs (line ") + ")";
                        break;
                    } else if (s.Contains(".vb:line ")) {
                        sFile = s.TrimEnd().Replace(".vb:line ", ".vb (line ") + ")";
                        break;
                    }
                }

                if (!string.IsNullOrEmpty(sFile)) {
                    StackTrace oStackTrace = new StackTrace(e, true);
                    StackFrame[] aFrames = oStackTrace.GetFrames();

                    if (sFile.Contains(@"\" + System.Windows.Forms.Application.ProductName + @"\")) {
                        sFile = @"/" + System.Windows.Forms.Application.ProductName + @"/" + sFile.Substring(sFile.LastIndexOf(@"\" + System.Windows.Forms.Application.ProductName + @"\") + (@"\" + System.Windows.Forms.Application.ProductName + @"\").Length).Replace(@"\", @"/");
                    }

                    st += "[FILE]      " + sFile.Trim() + "\r\n";

                    // Only the access bits are compared, so a private static method takes this
                    // branch. Static methods are prefixed with the namespace of the top stack
                    // frame's reflected type.
                    if ((e.TargetSite.Attributes & System.Reflection.MethodAttributes.MemberAccessMask) == System.Reflection.MethodAttributes.Private) {
                        st += "[METHOD]    this." + e.TargetSite.Name + "()\r\n";
                    } else if ((e.TargetSite.Attributes & System.Reflection.MethodAttributes.Static) > 0) {
                        st += "[METHOD]    " + aFrames[0].GetMethod().ReflectedType.Namespace + ".";
                        st += e.TargetSite.Name + "()\r\n";
                    } else {
                        st += "[METHOD]    " + e.TargetSite.Name + "()\r\n";
                    }


                    try {
                        // Values are paired with the target method's parameters by position. If
                        // the list is shorter, indexing throws and the catch below keeps the lines
                        // already added.
                        if (oParams.Count > 0) {
                            System.Reflection.ParameterInfo[] pInfos = e.TargetSite.GetParameters();
                            if (pInfos.Length > 0) {
                                for (int i = 0; i < pInfos.Length; i++) {
                                    st += "[PARAMETER] " + pInfos[i].ParameterType.ToString() + " " + pInfos[i].Name + " = " + oParams[i].ToString() + "\r\n";
                                }
                            }
                        }
                    } catch {
                    }

                }
            }
        } catch {
        }

        st += "-----------------------------------------------------------\r\n";

        try {
            // The inner exception is formatted with the one-argument overload, so its parameters
            // are never printed. When the chain is more than one level deep, the base exception's
            // block can appear again here.
            if (!object.Equals(e.InnerException, null)) {
                st += "[INNER EXCEPTION]\r\n";
                st += GetAllErrorDetails(e.InnerException);
                st += "-----------------------------------------------------------\r\n";
            }
        } catch {
        }

        try {
            if (e.TargetSite != null) {
                st += "[METHOD]\r\n";
                st += "Name:       " + e.TargetSite.Name + "()\r\n";
                st += "Module:     " + e.TargetSite.Module.Name + "\r\n";
                st += "Attributes: " + e.TargetSite.Attributes.ToString() + "\r\n";
                st += "-----------------------------------------------------------\r\n";
            }
        } catch {
        }

        try {
            // Data entries are listed in enumeration order, one "key: value" per line.
            if (e.Data != null && e.Data.Count > 0) {
                st += "[DATA]\r\n";
                System.Collections.IDictionaryEnumerator enumError = e.Data.GetEnumerator();
                while (enumError.MoveNext())
                    st += enumError.Key + ": " + enumError.Value + "\r\n";
                st += "-----------------------------------------------------------\r\n";
            }
        } catch {
        }

        try {
            if (!(string.IsNullOrEmpty(e.StackTrace))) {
                st += "[STACK TRACE]\r\n";
                string sStack = string.Empty;

                // Every frame is kept. Only .cs and .vb frames get the "(line N)" form; the rest
                // are just trimmed.
                foreach (string s in Utils.SubStringsDups(e.StackTrace.TrimEnd().Replace(" in c:\\", " in: C:\\"), "\r\n")) {
                    if (s.Contains(".cs:line ")) {
                        sStack += s.TrimEnd().Replace(".cs:line ", ".cs (line ") + ")" + "\r\n";
                    } else if (s.Contains(".vb:line ")) {
                        sStack += s.TrimEnd().Replace(".vb:line ", ".vb (line ") + ")" + "\r\n";
                    } else {
                        sStack += s.TrimEnd() + "\r\n";
                    }
                }

                st += sStack;

                st += "-----------------------------------------------------------\r\n";
            }
        } catch {
        }

        return st;
    }

    /// <summary>
    /// Formats an exception for html display.
    /// </summary>
    /// <param name="e"></param>
    /// <returns></returns>
    public static string ErrorDetails(Exception e) {
        string st = "";

        // The base exception's HTML comes first, matching the order of the text report.
        if (!e.GetBaseException().Equals(e)) {
            st += ErrorDetails(e.GetBaseException());
        }

        st += "<div class=\"ErrorTitle\">\r\n";
        if (e.Message != null) {
            st += e.Message + "<BR>\r\n";
        }
        // Only the direct inner exception's message is shown, not its stack trace.
        if (e.InnerException != null) {
            st += e.InnerException.Message + "<BR>\r\n";
        }
        st += "</div>\r\n";
        st += "<div class=\"ErrorContent\">\r\n";
        st += (e.StackTrace ?? string.Empty).Replace("\r\n", "<BR>\r\n").Replace(" in c:\\", " in:<br><b>C:\\").Replace(".cs:line ", ".cs</b>&nbsp; (<font color=\"red\"><b>line ") + "</b></font>)\r\n";
        st += "</div>\r\n";

        // Data entries go in a separate shaded block, one "key: value" per line.
        if (e.Data != null && e.Data.Count > 0) {
            st += "<div class=\"ErrorContent\" style=\"background-color: #e0e0ff\">\r\n";
            System.Collections.IDictionaryEnumerator enumError = e.Data.GetEnumerator();
            while (enumError.MoveNext())
                st += enumError.Key + ": " + enumError.Value + "\r\n";
            st += "</div>\r\n";
        }
        return st;
    }

    /// <summary>
    /// See if exception is safe to ignore
    /// </summary>
    /// <param name="ex"></param>
    /// <returns></returns>
    public static bool WantReport(Exception ex) {
        //Hide these two common errors.  No need bother the user to see these messages.
        if (ex.GetType() == typeof(System.UnauthorizedAccessException))
            return false;
        // Exact type comparison, so subclasses such as FileNotFoundException still return true.
        if (ex.GetType() == typeof(System.IO.IOException))
            return false;

        //We WANT to eat MissingMethod errors for WaitForFullGCComplete(). This is NOT supported by mono yet.
        if (ex.GetType() == typeof(System.MissingMethodException) && !string.IsNullOrEmpty(ex.Message) && ex.Message.ToLower().Contains("waitforfullgccomplete"))
            return false;

        // Every other exception, including any other MissingMethodException, is reported.
        return true;
    }
}
