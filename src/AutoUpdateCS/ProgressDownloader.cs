/*
 * Downloads a list of HTTP files into a folder while showing per-file and overall progress,
 * estimated time and a pause button. When the form is shown, a background thread runs
 * DownloadFiles. It first totals the sizes reported by a HEAD request for each URL, then downloads
 * each URL in turn with up to three attempts, each doing a HEAD and then a GET over a raw TCP
 * socket. The worker shares counters, totals and the pause flag with the UI thread through
 * properties that lock one object, and updates controls through helpers that re-run themselves on
 * the UI thread. The dialog ends with OK when every file arrived, with Retry when a file failed
 * three times or an exception stopped the run, and with Cancel from the Cancel button, whose close
 * also aborts the worker.
 */
namespace AutoUpdateCS
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Reflection;
    using System.Threading;
    using System.Net.Sockets;
    using System.Text;
    using System.Windows.Forms;
    public partial class ProgressDownloader : Form
    {
        /// <summary>
        /// Builds the controls first, then tries the reflection change; any exception from it is
        /// swallowed so the form still opens without it.
        /// </summary>
        public ProgressDownloader()
        {
            InitializeComponent();
            try
            {
                SetAllowUnsafeHeaderParsing20();
            }
            catch
            {
            }
        }
        /// <summary>
        /// Reaches System.Net's internal settings object by reflection and sets its private
        /// useUnsafeHeaderParsing field to true on the shared instance. Returns true only when the
        /// assembly, the type, the instance and the field were all found; any null along the way
        /// gives false, while reflection exceptions go to the caller.
        /// </summary>
        public static bool SetAllowUnsafeHeaderParsing20()
        {
            //Get the assembly that contains the internal class
            Assembly aNetAssembly = Assembly.GetAssembly(typeof(System.Net.Configuration.SettingsSection));
            if ((aNetAssembly != null))
            {
                //Use the assembly in order to get the internal type for the internal class
                Type aSettingsType = aNetAssembly.GetType("System.Net.Configuration.SettingsSectionInternal");
                if ((aSettingsType != null))
                {
                    //Use the internal static property to get an instance of the internal settings class.
                    // If the static instance isn't created allready the property will create it for us.
                    object anInstance = aSettingsType.InvokeMember("Section", (System.Reflection.BindingFlags.Static | (System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.GetProperty)), null, null, new object[0]);
                    if ((anInstance != null))
                    {
                        //Locate the private bool field that tells the framework if unsafe header parsing is allowed
                        FieldInfo aUseUnsafeHeaderParsing = aSettingsType.GetField("useUnsafeHeaderParsing", (System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance));
                        if ((aUseUnsafeHeaderParsing != null))
                        {
                            aUseUnsafeHeaderParsing.SetValue(anInstance, true);
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Encodes with ASCII, so characters outside it become '?'. If encoding throws (for example
        /// on a null string) the result is a one-byte array holding zero instead of an exception.
        /// </summary>
        private static byte[] CByteASCII(string sData)
        {
            byte[] aReturn = new byte[] {0};
            try
            {
                System.Text.ASCIIEncoding aEncoding = new System.Text.ASCIIEncoding();
                byte[] aThis = new byte[aEncoding.GetByteCount(sData)];
                aEncoding.GetBytes(sData, 0, sData.Length, aThis, 0);
                return aThis;
            }
            catch
            {
            }
            return aReturn;
        }
        /// <summary>
        /// Decodes the first iCount bytes as UTF-8, giving an empty string if the count is out of
        /// range or the decode throws.
        /// </summary>
        private static string CStr(byte[] bData, int iCount)
        {
            string sReturn = "";
            try
            {
                sReturn = System.Text.Encoding.UTF8.GetString(bData, 0, iCount);
            }
            catch
            {
            }
            return sReturn;
        }
        /// <summary>
        /// Delegate shapes that let the UI helpers below pass themselves and their arguments to
        /// Invoke.
        /// </summary>
        private delegate void Delegate__Void_Integer(int Integer1);
        private delegate void Delegate__Void_Integer_Integer(int Integer1, int Integer2);
        private delegate void Delegate__Void_String(string String1);
        /// <summary>
        /// Locker object for when you're writing the number of files on this ThreadObj
        /// </summary>
        private object locker = new object();
        /// <summary>
        /// Number of URLs in the run and the 1-based index of the one being fetched; both only feed
        /// the file-count label.
        /// </summary>
        private int iFileCount = 0;
        private int iFileOn = 0;
        /// <summary>
        /// Each of these properties reads or writes its field under locker, because the worker
        /// thread writes them while the UI thread may read them.
        /// </summary>
        private int _FileCount
        {
            get
            {
                int iReturn = 0;
                lock (locker)
                {
                    iReturn = this.iFileCount;
                }
                return iReturn;
            }
            set
            {
                lock (locker)
                {
                    iFileCount = value;
                }
            }
        }
        private int _FileOn
        {
            get
            {
                int iReturn = 0;
                lock (locker)
                {
                    iReturn = this.iFileOn;
                }
                return iReturn;
            }
            set
            {
                lock (locker)
                {
                    iFileOn = value;
                }
            }
        }
        /// <summary>
        /// Time download started
        /// </summary>
        private DateTime dTotalStarted = DateTime.Now;
        /// <summary>
        /// Set again in DownloadFiles after the size pass, so HEAD time is not counted; speed is
        /// measured from here and includes later pauses.
        /// </summary>
        private DateTime _TotalStarted
        {
            get
            {
                DateTime dReturn = DateTime.Now;
                lock (locker)
                {
                    dReturn = this.dTotalStarted;
                }
                return dReturn;
            }
            set
            {
                lock (locker)
                {
                    dTotalStarted = value;
                }
            }
        }
        /// <summary>
        /// Total downloaded
        /// </summary>
        private int iTotalDownloaded = 0;
        /// <summary>
        /// Counts every byte received on GET sockets, response headers included, across all files;
        /// a failed attempt subtracts its own share again.
        /// </summary>
        private int _TotalDownloaded
        {
            get
            {
                int iReturn = 0;
                lock (locker)
                {
                    iReturn = this.iTotalDownloaded;
                }
                return iReturn;
            }
            set
            {
                lock (locker)
                {
                    iTotalDownloaded = value;
                }
            }
        }
        /// <summary>
        /// Total size of download
        /// </summary>
        private int iTotalSize = 0;
        /// <summary>
        /// Sum of HEAD-reported lengths; a URL whose size lookup failed adds 0 because of Math.Max
        /// in DownloadFiles.
        /// </summary>
        private int _TotalSize
        {
            get
            {
                int iReturn = 0;
                lock (locker)
                {
                    iReturn = iTotalSize;
                }
                return iReturn;
            }
            set
            {
                lock (locker)
                {
                    iTotalSize = value;
                }
            }
        }
        /// <summary>
        /// Paused
        /// </summary>
        private bool bIsPaused = false;
        /// <summary>
        /// Read by the worker on every pass of the GET loop. btnPause_Click sets it on the UI
        /// thread, where setting this.Text directly is allowed.
        /// </summary>
        public bool _Paused
        {
            get
            {
                bool bReturn = false;
                lock (locker)
                {
                    bReturn = bIsPaused;
                }
                return bReturn;
            }
            set
            {
                lock (locker)
                {
                    bIsPaused = value;
                }
                if ((value))
                {
                    // The next chunk received after resuming overwrites this label with a fresh
                    // estimate.
                    _EstimatedTimeRemaining("Remaining time:  (paused...)");
                    this.Text = "FenroRia! - Auto-Update - Paused";
                }
                else
                {
                    this.Text = "FenroRia! - Auto-Update - Downloading";
                }
            }
        }
        /// <summary>
        /// If called from the worker, builds a delegate to itself and runs it on the UI thread with
        /// Invoke, which blocks the worker until it finishes; on the UI thread it sets the range.
        /// </summary>
        private void _ProgressCurrentMinMax(int iMin, int iMax)
        {
            if ((this.prgCurrentFile.InvokeRequired == true))
            {
                Delegate__Void_Integer_Integer aCall = new Delegate__Void_Integer_Integer(_ProgressCurrentMinMax);
                this.Invoke(aCall, new object[] {
                    iMin,
                   iMax});
                return;
            }
            lock (locker)
            {
                this.prgCurrentFile.Minimum = iMin;
                this.prgCurrentFile.Maximum = iMax;
            }
        }
        /// <summary>
        /// The try/catch swallows the exception a ProgressBar throws for a value outside
        /// Minimum..Maximum. Because the GET count includes header bytes, a 1000-byte body with 200
        /// header bytes reaches 1200 against a maximum of 1000; that set throws and the bar keeps
        /// its last value.
        /// </summary>
        private void _ProgressCurrentValue(int iVal)
        {
            if ((this.prgCurrentFile.InvokeRequired == true))
            {
                Delegate__Void_Integer aCall = new Delegate__Void_Integer(_ProgressCurrentValue);
                this.Invoke(aCall, new object[] { iVal });
                return;
            }
            lock (locker)
            {
                try
                {
                    this.prgCurrentFile.Value = iVal;
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Same Invoke pattern as the current-file range, applied to the overall bar.
        /// </summary>
        private void _ProgressOverallMinMax(int iMin, int iMax)
        {
            if ((this.prgOverallProgress.InvokeRequired == true))
            {
                Delegate__Void_Integer_Integer aCall = new Delegate__Void_Integer_Integer(_ProgressOverallMinMax);
                this.Invoke(aCall, new object[] {
                   iMin,
                    iMax});
                return;
            }
            lock (locker)
            {
                this.prgOverallProgress.Minimum = iMin;
                this.prgOverallProgress.Maximum = iMax;
            }
        }
        /// <summary>
        /// Out-of-range values are dropped the same way, which happens when downloaded bytes pass
        /// the summed HEAD sizes.
        /// </summary>
        private void _ProgressOverallValue(int iVal)
        {
            if ((this.prgOverallProgress.InvokeRequired == true))
            {
                Delegate__Void_Integer aCall = new Delegate__Void_Integer(_ProgressOverallValue);
                this.Invoke(aCall, new object[] { iVal });
                return;
            }
            lock (locker)
            {
                try
                {
                    this.prgOverallProgress.Value = iVal;
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Label helpers follow the same pattern: marshal to the UI thread with Invoke, then set
        /// the text.
        /// </summary>
        private void _CurrentFileName(string sCurrentFileName)
        {
            if ((this.lblCurrentFile.InvokeRequired == true))
            {
                Delegate__Void_String aCall = new Delegate__Void_String(_CurrentFileName);
                this.Invoke(aCall, new object[] { sCurrentFileName });
                return;
            }
            lock (locker)
            {
                lblCurrentFile.Text = sCurrentFileName;
            }
        }
        private void _EstimatedTimeRemaining(string sEstimatedTimeRemaining)
        {
            if ((this.lblEstimatedTime.InvokeRequired == true))
            {
                Delegate__Void_String aCall = new Delegate__Void_String(_EstimatedTimeRemaining);
                this.Invoke(aCall, new object[] { sEstimatedTimeRemaining });
                return;
            }
            lock (locker)
            {
                lblEstimatedTime.Text = sEstimatedTimeRemaining;
            }
        }
        private void _FileCountText(string sFileCountText)
        {
            if ((this.lblFileCount.InvokeRequired == true))
            {
                Delegate__Void_String aCall = new Delegate__Void_String(_FileCountText);
                this.Invoke(aCall, new object[] { sFileCountText });
                return;
            }
            lock (locker)
            {
                lblFileCount.Text = sFileCountText;
            }
        }
        /// <summary>
        /// Downloads a single file.
        /// </summary>
        /// <param name="sURL">The URL of the file you wish to download.</param>
        /// <param name="sDir">The directory you wish to save the file to.</param>
        /// <returns>True if downloaded correctly file size is same as stated in HTTP headers, otherwise false.</returns>
        private bool DownloadThisFile(string sURL, string sDir)
        {
            // The name is blank until the HEAD reply supplies it.
            _CurrentFileName(string.Empty);
            // Shows "1 file" for a single-URL run, otherwise e.g. "2 of 5 files" with _FileOn
            // already incremented by DownloadFiles.
            if ((_FileCount == 1))
            {
                _FileCountText("1 file");
            }
            else
            {
                _FileCountText((_FileOn + (" of " + (_FileCount + " files"))));
            }
            // This constructor throws on a malformed URL outside the try, so the exception reaches
            // DownloadFiles, which ends the whole run with Retry.
            System.Uri aURL = new Uri(sURL);
            MemoryStream mem = new MemoryStream();
            try
            {
                Socket aSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                aSocket.Connect(aURL.Host, 80);
                aSocket.Send(CByteASCII(("HEAD " + (sURL.Replace(("http://" + aURL.Host), string.Empty) + " HTTP/1.0\n"))));
                aSocket.Send(CByteASCII(("Host: " + (aURL.Host + "\n"))));
                aSocket.Send(CByteASCII("Connection: close\n"));
                aSocket.Send(CByteASCII("User-Agent: Mozilla/5.0 (Windows; U; Windows NT 6.0; en-US) AppleWebKit/532.3 (KHTML, like Gecko) Chrome/4.0.223.16 Safari/532.3\n"));
                aSocket.Send(CByteASCII(("Referer: http://" + (aURL.Host + "\n"))));
                aSocket.Send(CByteASCII("Cache-Control: max-age=0\n"));
                aSocket.Send(CByteASCII("Accept: */*\n"));
                aSocket.Send(CByteASCII("Accept-Encoding: identity;q=1.0, gzip;q=0, deflate;q=0, compress;q=0, *;q=0.5\n"));
                aSocket.Send(CByteASCII("Accept-Language: en-US, en;q=0.8\n"));
                aSocket.Send(CByteASCII("Accept-Charset: ISO-8859-1, utf-8;q=0.7, *;q=0.3\n"));                
                // The empty line ends the request headers; with "Connection: close" the server
                // ends the connection after replying.
                aSocket.Send(CByteASCII("\n"));
                bool bSentData = false;
                // Reads whatever is Available in chunks of at most 4096 bytes. Connected only
                // reflects the last socket operation, so the end of a reply is found mainly by the
                // idle waits below running out.
                while (aSocket.Connected)
                {
                    if ((aSocket.Available > 0))
                    {
                        bSentData = true;
                        byte[] aByte = new byte[4096];
                        int iAvailable = aSocket.Available;
                        if ((iAvailable > 4096))
                        {
                            aSocket.Receive(aByte, 4096, SocketFlags.None);
                            mem.Write(aByte, 0, 4096);
                        }
                        else
                        {
                            aSocket.Receive(aByte, iAvailable, SocketFlags.None);
                            mem.Write(aByte, 0, iAvailable);
                        }
                    }
                    else
                    {
                        // Before any data arrives the loop waits up to 50 x 100 ms, then up to 20
                        // x 100 ms more, so a silent server is dropped after about 7 seconds; once
                        // data has arrived, a 2-second gap ends the reply.
                        if (!(bSentData))
                        {
                            for (int i = 0; (i < 50); i++)
                            {
                                Thread.Sleep(100);
                                if ((aSocket.Available > 0))
                                {
                                    break;
                                }
                            }
                        }
                        if (!(aSocket.Connected))
                        {
                            aSocket.Close();
                            break;
                        }
                        for (int i = 0; (i < 20); i++)
                        {
                            Thread.Sleep(100);
                            if ((aSocket.Available > 0))
                            {
                                break;
                            }
                        }
                        if ((aSocket.Available <= 0))
                        {
                            aSocket.Close();
                            break;
                        }
                    }
                }
            }
            catch
            {
                // Any connect, send or receive error makes this attempt fail, and DownloadFiles
                // tries again.
                return false;
            }
            mem.Position = 0;
            // The whole HEAD reply is parsed; its status, ContentLength, FileName and HeadersEnd
            // drive the rest of the method.
            HTTP_Data aData = new HTTP_Data(mem.ToArray(), sURL);
            mem.Position = aData.HeadersEnd;
            mem.Close();
            mem.Dispose();
            // A fresh stream collects the GET reply.
            mem = new MemoryStream();
            _CurrentFileName(AutoUpdate_Utils.SafeDownloadFilename(aData.FileName));
            _ProgressCurrentMinMax(0, aData.ContentLength);
            _ProgressCurrentValue(0);
            // Any status other than 200, redirects included, counts as a failed attempt.
            if ((aData.BasicResponse != 200))
            {
                // Server didn't return an "OK" response.  Return false to retry.
                mem.Close();
                mem.Dispose();
                return false;
            }
            // Bytes received by this attempt only, kept so a failed attempt can remove them from
            // _TotalDownloaded.
            int iThisInstance = 0;
            try
            {
                // Same request as the HEAD above but with GET, on a new connection because the
                // first one was closed.
                Socket aSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                aSocket.Connect(aURL.Host, 80);
                aSocket.Send(CByteASCII(("GET " + (sURL.Replace(("http://" + aURL.Host), string.Empty) + " HTTP/1.0\n"))));
                aSocket.Send(CByteASCII(("Host: " + (aURL.Host + "\n"))));
                aSocket.Send(CByteASCII("Connection: close\n"));
                aSocket.Send(CByteASCII("User-Agent: Mozilla/5.0 (Windows; U; Windows NT 6.0; en-US) AppleWebKit/532.3 (KHTML, like Gecko) Chrome/4.0.223.16 Safari/532.3\n"));
                aSocket.Send(CByteASCII(("Referer: http://" + (aURL.Host + "\n"))));
                aSocket.Send(CByteASCII("Cache-Control: max-age=0\n"));
                aSocket.Send(CByteASCII("Accept: */*\n"));
                aSocket.Send(CByteASCII("Accept-Encoding: identity;q=1.0, gzip;q=0, deflate;q=0, compress;q=0, *;q=0.5\n"));
                aSocket.Send(CByteASCII("Accept-Language: en-US, en;q=0.8\n"));
                aSocket.Send(CByteASCII("Accept-Charset: ISO-8859-1, utf-8;q=0.7, *;q=0.3\n"));
                aSocket.Send(CByteASCII("\n"));               
                bool bSentData = false;
                while (aSocket.Connected)
                {
                    // While paused nothing is read; incoming data waits in the socket buffer and
                    // the loop polls every 100 ms.
                    if ((this._Paused == true))
                    {
                        Thread.Sleep(100);
                    }
                    else
                    {
                        if ((aSocket.Available > 0))
                        {
                            bSentData = true;
                            byte[] aByte = new byte[4096];
                            int iAvailable = aSocket.Available;
                            if ((iAvailable > 4096))
                            {
                                aSocket.Receive(aByte, 4096, SocketFlags.None);
                                mem.Write(aByte, 0, 4096);
                            }
                            else
                            {
                                aSocket.Receive(aByte, iAvailable, SocketFlags.None);
                                mem.Write(aByte, 0, iAvailable);
                            }
                            // Calculate time...
                            TimeSpan aSpan = DateTime.Now - this._TotalStarted;
                            iThisInstance += ((iAvailable > 4096) ? 4096 : iAvailable);
                            _TotalDownloaded = (_TotalDownloaded + ((iAvailable > 4096) ? 4096 : iAvailable));
                            _ProgressCurrentValue(iThisInstance);
                            _ProgressOverallValue(_TotalDownloaded);
                            double dSpeed = ((_TotalDownloaded / 1024d) / (aSpan.TotalMilliseconds / 1000d));
                            double dTimeLeft = ((_TotalSize - _TotalDownloaded) / (dSpeed * 1024d));
                            this._EstimatedTimeRemaining("Remaining time:  " + PrettyTimeLeft((int)dTimeLeft) + " (" + dSpeed.ToString("#,##0.#") + " KB/s)");
                        }
                        else
                        {
                            // Same idle waits as the HEAD loop: about 5 s before the first byte,
                            // then 2 s of silence ends the reply.
                            if (!(bSentData))
                            {
                                for (int i = 0; (i < 50); i++)
                                {
                                    Thread.Sleep(100);
                                    if ((aSocket.Available > 0))
                                        break;
                                    
                                }
                            }
                            if (!(aSocket.Connected))
                            {
                                aSocket.Close();
                                break;
                            }
                            for (int i = 0; (i < 20); i++)
                            {
                                Thread.Sleep(100);
                                if ((aSocket.Available > 0))
                                {
                                    break;
                                }
                            }
                            if ((aSocket.Available <= 0))
                            {
                                aSocket.Close();
                                break;
                            }
                        }
                    }
                }
            }
            catch
            {
                // Removes this attempt's bytes from the running total so a retry does not count
                // them twice.
                _TotalDownloaded -= iThisInstance;
                return false;
            }
            mem.Position = 0;
            // The GET reply is parsed only to find where its headers end.
            HTTP_Data aData2 = new HTTP_Data(mem.ToArray());
            mem.Position = aData2.HeadersEnd;
            // The body length (all bytes minus the header end) must equal the HEAD's
            // ContentLength. A 1250-byte reply with HeadersEnd 250 passes against a length of
            // 1000; anything else rolls back the bytes and fails the attempt.
            if ((aData.ContentLength != (mem.Length - aData2.HeadersEnd)))
            {
                _TotalDownloaded -= iThisInstance;
                return false;
            }
            // The target path is the save folder plus the file name from the HEAD reply. An
            // existing file is deleted and delete errors are ignored; if it remains, CreateNew
            // throws, and the exception leaves this method uncaught.
            if (File.Exists((sDir + ("\\" + AutoUpdate_Utils.SafeDownloadFilename(aData.FileName)))))
            {
                try
                {
                    File.Delete((sDir + ("\\" + AutoUpdate_Utils.SafeDownloadFilename(aData.FileName))));
                }
                catch
                {
                }
            }
            FileStream fOutput = new FileStream((sDir + ("\\" + AutoUpdate_Utils.SafeDownloadFilename(aData.FileName))), System.IO.FileMode.CreateNew);
            int iByte;
            // Copies the body one byte at a time from HeadersEnd to the end of the buffered reply.
            while (true)
            {
                iByte = mem.ReadByte();
                if ((iByte == -1))
                {
                    break;
                }
                fOutput.WriteByte(((byte)(iByte)));
            }
            fOutput.Close();
            fOutput.Dispose();
            mem.Close();
            mem.Dispose();
            return true;
        }
        /// <summary>
        /// Shows the two largest units and drops the rest, without rounding. 93,784 s gives 1 day
        /// and 93,784 / 3600 - 24 = 2 hours, so "1 day, 2 hours"; 3725 s gives "1 hour, 2 minutes";
        /// 61 s gives "1 minute, 1 second"; 59 s gives "59 seconds".
        /// </summary>
        private string PrettyTimeLeft(int iTotalSeconds)
        {
            if ((iTotalSeconds >= 86400))
            {
                int d = iTotalSeconds / 86400;
                int h = (iTotalSeconds / 3600) - (d * 24);
                return d.ToString("#,##0") + " day" + (d == 1 ? "" : "s") + ", " + h.ToString("#,##0") + " hour" + (h == 1 ? "" : "s");
            }
            if ((iTotalSeconds >= 3600))
            {
                int h = (iTotalSeconds / 3600);
                int m = (iTotalSeconds / 60) - (h * 60);
                return h.ToString("#,##0") + " hour" + (h == 1 ? "" : "s") + ", " + m.ToString("#,##0") + " minute" + (m == 1 ? "" : "s");
            }
            if ((iTotalSeconds >= 60))
            {
                int m = (iTotalSeconds / 60);
                int s = iTotalSeconds - (m * 60);
                return m.ToString("#,##0") + " minute" + (m == 1 ? "" : "s") + ", " + s.ToString("#,##0") + " second" + (s == 1 ? "" : "s");
            }
            return iTotalSeconds.ToString() + " second" + (iTotalSeconds == 1 ? "" : "s");
        }
        /// <summary>
        /// Sends the same HEAD request as DownloadThisFile and returns the ContentLength it
        /// reports, or -1 if the socket work throws.
        /// </summary>
        private int SizeOfDownload(string sURL)
        {
            _CurrentFileName(string.Empty);
            System.Uri aURL = new Uri(sURL);
            MemoryStream mem = new MemoryStream();
            try
            {
                Socket aSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                aSocket.Connect(aURL.Host, 80);
                aSocket.Send(CByteASCII(("HEAD " + (sURL.Replace(("http://" + aURL.Host), string.Empty) + " HTTP/1.0\n"))));
                aSocket.Send(CByteASCII(("Host: " + (aURL.Host + "\n"))));
                aSocket.Send(CByteASCII("Connection: close\n"));
                aSocket.Send(CByteASCII("User-Agent: Mozilla/5.0 (Windows; U; Windows NT 6.0; en-US) AppleWebKit/532.3 (KHTML, like Gecko) Chrome/4.0.223.16 Safari/532.3\n"));
                aSocket.Send(CByteASCII(("Referer: http://" + (aURL.Host + "\n"))));
                aSocket.Send(CByteASCII("Cache-Control: max-age=0\n"));
                aSocket.Send(CByteASCII("Accept: */*\n"));
                aSocket.Send(CByteASCII("Accept-Encoding: identity;q=1.0, gzip;q=0, deflate;q=0, compress;q=0, *;q=0.5\n"));
                aSocket.Send(CByteASCII("Accept-Language: en-US, en;q=0.8\n"));
                aSocket.Send(CByteASCII("Accept-Charset: ISO-8859-1, utf-8;q=0.7, *;q=0.3\n"));
                aSocket.Send(CByteASCII("\n"));                
                bool bSentData = false;
                while (aSocket.Connected)
                {
                    if ((aSocket.Available > 0))
                    {
                        bSentData = true;
                        byte[] aByte = new byte[4096];
                        int iAvailable = aSocket.Available;
                        if ((iAvailable > 4096))
                        {
                            aSocket.Receive(aByte, 4096, SocketFlags.None);
                            mem.Write(aByte, 0, 4096);
                        }
                        else
                        {
                            aSocket.Receive(aByte, iAvailable, SocketFlags.None);
                            mem.Write(aByte, 0, iAvailable);
                        }
                    }
                    else
                    {
                        // Unlike the HEAD loop in DownloadThisFile, there is no extra 2-second
                        // wait: after data has arrived, the first empty buffer ends the read, and
                        // before that it waits at most 5 seconds.
                        if ((!aSocket.Connected))
                        {
                            aSocket.Close();
                            break;
                        }
                        if ((!bSentData))
                        {
                            for (int i = 0; (i < 50); i++)
                            {
                                Thread.Sleep(100);
                                if ((aSocket.Available > 0))
                                {
                                    break;
                                }
                            }
                        }
                        if ((aSocket.Available <= 0))
                        {
                            aSocket.Close();
                            break;
                        }
                    }
                }
            }
            catch
            {
                return -1;
            }
            mem.Position = 0;
            HTTP_Data aData = new HTTP_Data(mem.ToArray(), sURL);
            mem.Position = aData.HeadersEnd;
            mem.Close();
            mem.Dispose();
            return aData.ContentLength;
        }
        /// <summary>
        /// Set by the caller before the form is shown; the worker reads them once, under the lock.
        /// PathToSaveTo defaults to the user's desktop folder.
        /// </summary>
        public List<string> FilesToDownload = new List<string>();
        public string PathToSaveTo = Environment.GetFolderPath(System.Environment.SpecialFolder.DesktopDirectory);
        private Thread trdDownloader;
        /// <summary>
        /// Runs on the background thread; its last step closes the dialog with the run's result.
        /// </summary>
        private void DownloadFiles()
        {
            List<string> aFiles = new List<string>();
            string sDir = "";
            lock (locker)
            {
                // Takes the caller's list itself, not a copy.
                aFiles = FilesToDownload;
                sDir = PathToSaveTo;
            }
            // Size pass: one HEAD per URL before any download, to set the overall bar's range and
            // the time estimate.
            _FileCount = aFiles.Count;
            this._FileOn = 0;
            foreach (string sURL in aFiles)
            {
                this._TotalSize = (this._TotalSize + Math.Max(0, SizeOfDownload(sURL)));
            }
            _TotalStarted = System.DateTime.Now;
            _TotalDownloaded = 0;
            _ProgressOverallMinMax(0, _TotalSize);
            // Declared outside the loop so the check after it sees the last file's attempt count.
            int iTries = 0;
            foreach (string sURL in aFiles)
            {
                iTries = 0;
                try
                {
                    _FileOn += 1;
                    // Tries at most three times: each failure raises iTries, and the loop stops on
                    // success or when iTries reaches 3. Three failures leave iTries at 3 and stop
                    // the remaining files.
                    while (!((iTries >= 3) || DownloadThisFile(sURL, sDir)))
                    {
                        iTries++;
                    }
                    if ((iTries >= 3))
                        break;
                }
                catch
                {
                    // An exception, such as a malformed URL or a file that could not be created,
                    // counts as running out of tries.
                    iTries = 3;
                    break;
                }
            }
            // Retry tells the caller that some file did not arrive; OK means every URL downloaded
            // and passed the length check.
            if ((iTries >= 3))
            {
                _DialogResultClose(DialogResult.Retry);
            }
            else
            {
                _DialogResultClose(DialogResult.OK);
            }
        }
        private delegate void Delegate__Void_DialogResult(DialogResult DialogResult1);
        /// <summary>
        /// Sets the dialog's result and closes it on the window's own thread, which ends ShowDialog.
        /// </summary>
        private void _DialogResultClose(DialogResult eResult)
        {
            // BeginInvoke queues the close on the UI thread and returns at once, so the worker is
            // not blocked while the form closes.
            if ((this.InvokeRequired == true))
            {
                Delegate__Void_DialogResult aCall = new Delegate__Void_DialogResult(_DialogResultClose);
                this.BeginInvoke(aCall, new object[] { eResult });
                return;
            }
            this.DialogResult = eResult;
            this.Close();
        }
        /// <summary>
        /// The worker starts only once the form is shown, so its Invoke calls have a window handle
        /// to marshal to; as a background thread it does not keep the process alive.
        /// </summary>
        private void ProgressDownloader_Shown(object sender, System.EventArgs e)
        {
            trdDownloader = new Thread(new ThreadStart(DownloadFiles));
            trdDownloader.IsBackground = true;
            trdDownloader.Start();
        }
        /// <summary>
        /// Flips the pause flag, which also updates the title and the estimate label, and relabels
        /// the button to match.
        /// </summary>
        private void btnPause_Click(object sender, System.EventArgs e)
        {
            _Paused = !(_Paused);
            if ((_Paused == true))
            {
                btnPause.Text = "&Resume";
            }
            else
            {
                btnPause.Text = "&Pause";
            }
        }
        /// <summary>
        /// Closing raises FormClosed, which aborts the worker mid-download.
        /// </summary>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
        /// <summary>
        /// Abort raises an exception inside the worker thread to end it. Any exception here,
        /// including a null thread, is swallowed so closing always completes.
        /// </summary>
        private void ProgressDownloader_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            try
            {
                trdDownloader.Abort();
                trdDownloader = null;
            }
            catch
            {
            }
        }
    }
}
