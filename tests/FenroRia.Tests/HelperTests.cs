/*
 * Checks the helpers the program rests on: Utils.PageFetch against a throwaway local HTTP
 * listener, the splitting and number rules of Utils, the text, HTML and event log output of
 * Errors, and a password encryption round trip. Listen and Url build a loopback server on a free
 * port for PageFetch. Thrown builds a two-level exception chain with a real stack trace for the
 * Errors tests.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using NUnit.Framework;

namespace FenroRia.Tests
{
    /// <summary>
    /// Error reports, password encryption, and the Utils rules that the program rests on.
    /// </summary>
    [TestFixture]
    public class HelperTests
    {
        /// <summary>
        /// Opens a listener on 127.0.0.1 that answers each connection with sReply, or holds it unanswered when sReply is null.
        /// </summary>
        internal static TcpListener Listen(string sReply)
        {
            // Port 0 lets the system pick a free port, and Url reads it back from LocalEndpoint.
            TcpListener oListener = new TcpListener(IPAddress.Loopback, 0);
            oListener.Start();
            // Only one connection is accepted. The thread is a background thread so it cannot keep
            // the process alive, and the catch absorbs the error raised when the test stops the
            // listener.
            Thread t = new Thread(delegate()
            {
                try
                {
                    TcpClient oClient = oListener.AcceptTcpClient();
                    if (sReply != null)
                    {
                        // The request is read once before the reply is sent, and closing the
                        // client ends the body of the HTTP/1.0 reply.
                        oClient.GetStream().Read(new byte[4096], 0, 4096);
                        byte[] aReply = Encoding.ASCII.GetBytes(sReply);
                        oClient.GetStream().Write(aReply, 0, aReply.Length);
                        oClient.Close();
                    }
                }
                catch
                {
                }
            });
            t.IsBackground = true;
            t.Start();
            return oListener;
        }

        static string Url(TcpListener oListener)
        {
            return "http://127.0.0.1:" + ((IPEndPoint)oListener.LocalEndpoint).Port + "/c/index.php?req=status";
        }

        [Test]
        public void PageFetchGivesTheBodyTimeoutOrException()
        {
            TcpListener oAnswers = Listen("HTTP/1.0 200 OK\r\nContent-Length: 2\r\n\r\n30");
            Assert.AreEqual("30", Utils.PageFetch(Url(oAnswers)));
            oAnswers.Stop();

            TcpListener oSilent = Listen(null);
            // With no answer, PageFetch gives up after its 10-second timeout and returns
            // [timeout].
            Assert.AreEqual("[timeout]", Utils.PageFetch(Url(oSilent)));
            oSilent.Stop();

            // Starting and then stopping a listener yields a port with nothing listening, so the
            // connection is refused rather than timed out and PageFetch returns the exception
            // form.
            TcpListener oClosed = new TcpListener(IPAddress.Loopback, 0);
            oClosed.Start();
            string sURL = Url(oClosed);
            oClosed.Stop();
            StringAssert.StartsWith("[exception: ", Utils.PageFetch(sURL));
        }

        [Test]
        public void SubStringsDropEmptyPiecesAndSubStringsDupsKeepThem()
        {
            // "A||B|" split on '|' gives four pieces, two of them empty. SubStrings drops the
            // empty ones, and SubStringsDups keeps them, the trailing one included.
            Assert.AreEqual(new[] { "A", "B" }, Utils.SubStrings("A||B|", "|"));
            Assert.AreEqual(new[] { "A", "", "B", "" }, Utils.SubStringsDups("A||B|", "|"));
            Assert.AreEqual(new string[0], Utils.SubStrings(string.Empty, "|"));
        }

        [Test]
        public void CIntReadsNumbersAndGivesZeroForOtherText()
        {
            // Surrounding whitespace, line end included, is trimmed before parsing, and text that
            // is not a number gives 0 rather than an exception.
            Assert.AreEqual(30, Utils.CInt(" 30\r\n"));
            Assert.AreEqual(0, Utils.CInt("AUTH FAILURE"));
        }

        /// <summary>
        /// Throwing both exceptions, rather than only constructing them, gives the outer one a
        /// stack trace that names this method, which the Errors tests look for.
        /// </summary>
        static Exception Thrown()
        {
            try
            {
                try
                {
                    throw new ArgumentException("inner reason");
                }
                catch (Exception eInner)
                {
                    throw new InvalidOperationException("outer reason", eInner);
                }
            }
            catch (Exception e)
            {
                return e;
            }
        }

        [Test]
        public void ErrorDetailsDescribeTheExceptionAndItsInnerOne()
        {
            Exception e = Thrown();
            string sText = Errors.GetAllErrorDetails(e);
            StringAssert.Contains("[EXCEPTION] System.InvalidOperationException\r\n[MESSAGE]   outer reason", sText);
            StringAssert.Contains("[INNER EXCEPTION]\r\n", sText);
            StringAssert.Contains("[EXCEPTION] System.ArgumentException\r\n[MESSAGE]   inner reason", sText);
            StringAssert.Contains("[STACK TRACE]\r\n", sText);
            StringAssert.Contains("Thrown", sText);

            string sHtml = Errors.ErrorDetails(e);
            StringAssert.Contains("<div class=\"ErrorTitle\">\r\nouter reason<BR>\r\ninner reason<BR>\r\n</div>", sHtml);
            StringAssert.Contains("<div class=\"ErrorContent\">", sHtml);

            // An exception that was made but never thrown has no stack trace.
            StringAssert.Contains("never thrown<BR>", Errors.ErrorHandler(new InvalidOperationException("never thrown"), false, false));
        }

        [Test]
        public void WantReportFiltersAccessAndIOErrors()
        {
            // FileNotFoundException derives from IOException yet is still reported, so the filter
            // does not reject every IOException subtype.
            Assert.IsFalse(Errors.WantReport(new UnauthorizedAccessException()));
            Assert.IsFalse(Errors.WantReport(new IOException()));
            Assert.IsTrue(Errors.WantReport(new FileNotFoundException()));
        }

        [Test]
        public void ErrorsAreWrittenToTheEventLogNamedInTheSettings()
        {
            string sStore = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            // Mono reads this variable to keep its event log as files in a local folder, so the
            // entries can be counted here.
            Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + sStore);
            try
            {
                Errors.ErrorHandler(Thrown(), true, false);
                Errors.ErrorHandler_NoWait(Thrown(), true, false);
                Errors.EventLogMessage("FenroRia", EventLogEntryType.Information, "launcher started");

                string sLog = Path.Combine(sStore, Utils.GetAppSetting("EventLogName"));
                string[] aEntries = Directory.GetFiles(sLog, "*.log");
                // One entry is expected per call above, two error reports and one plain message,
                // all in the log named by the EventLogName setting.
                Assert.AreEqual(3, aEntries.Length);
                string sAll = string.Empty;
                foreach (string sEntry in aEntries)
                {
                    sAll += File.ReadAllText(sEntry);
                }
                StringAssert.Contains("outer reason", sAll);
                StringAssert.Contains("launcher started", sAll);
            }
            finally
            {
                // The variable and the folder are removed even when an assertion fails, so the
                // setting does not carry into later tests.
                Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", null);
                Directory.Delete(sStore, true);
            }
        }

        [Test]
        public void PasswordsRoundTripThroughEncryption()
        {
            string sSecret = PSEncryption.Encrypt("secret pass", "ENCRYPTION_KEY_PLACEHOLDER");
            // The encrypted text must differ from the input and decrypt back to it with the same
            // key.
            Assert.AreNotEqual("secret pass", sSecret);
            Assert.AreEqual("secret pass", PSEncryption.Decrypt(sSecret, "ENCRYPTION_KEY_PLACEHOLDER"));
        }
    }
}
