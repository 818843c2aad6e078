namespace AutoUpdateCS
{
    using System;
    using System.Text;
    /// <summary>
    /// Reads a raw HTTP reply: its status, headers and where its body starts.
    /// </summary>
    public class HTTP_Data
    {
        // --------------------------------------------------------------
        /// <summary>
        /// Parses a raw HTTP reply to a request for sURL.
        /// </summary>
        /// <param name="aResponse">The reply's bytes: status line, header lines, an empty line, the body.</param>
        /// <param name="sURL">The URL requested; its last path segment is the file name when the reply names none.</param>
        public HTTP_Data(byte[] aResponse, string sURL)
        {
            string sPath = sURL.Split('?', '#')[0];
            string sHead = FindHead(aResponse);
            string sDisposition = string.Empty;
            string[] aLines = sHead.Split('\n');
            string[] aStatus = aLines[0].Trim().Split(' ');
            if (aStatus.Length > 1)
            {
                int.TryParse(aStatus[1], out iBasicResponse);
            }
            for (int i = 1; i < aLines.Length; i++)
            {
                int iColon = aLines[i].IndexOf(':');
                if (iColon < 0)
                {
                    continue;
                }
                string sName = aLines[i].Substring(0, iColon).Trim().ToLowerInvariant();
                string sValue = aLines[i].Substring(iColon + 1).Trim();
                if (sName == "content-length")
                {
                    int.TryParse(sValue, out iContentLength);
                }
                else if (sName == "content-disposition")
                {
                    sDisposition = sValue;
                }
            }
            int iFileName = sDisposition.IndexOf("filename=", StringComparison.OrdinalIgnoreCase);
            if (iFileName >= 0)
            {
                sFileName = sDisposition.Substring(iFileName + "filename=".Length).Split(';')[0].Trim().Trim('"');
            }
            else
            {
                sFileName = sPath.Substring(sPath.LastIndexOf('/') + 1);
            }
        }
        // --------------------------------------------------------------
        /// <summary>
        /// Parses a raw HTTP reply.
        /// </summary>
        /// <param name="aResponse">The reply's bytes: status line, header lines, an empty line, the body.</param>
        public HTTP_Data(byte[] aResponse)
            : this(aResponse, string.Empty)
        {
        }
        // --------------------------------------------------------------
        /// <summary>
        /// Returns the reply's head (status line and headers) and sets HeadersEnd to the first body byte.
        /// </summary>
        private string FindHead(byte[] aResponse)
        {
            for (int i = 0; i < aResponse.Length; i++)
            {
                if (aResponse[i] != (byte)'\n')
                {
                    continue;
                }
                if (i + 1 < aResponse.Length && aResponse[i + 1] == (byte)'\n')
                {
                    iHeadersEnd = i + 2;
                    return Encoding.ASCII.GetString(aResponse, 0, i);
                }
                if (i + 2 < aResponse.Length && aResponse[i + 1] == (byte)'\r' && aResponse[i + 2] == (byte)'\n')
                {
                    iHeadersEnd = i + 3;
                    return Encoding.ASCII.GetString(aResponse, 0, i);
                }
            }
            iHeadersEnd = aResponse.Length;
            return Encoding.ASCII.GetString(aResponse);
        }
        // --------------------------------------------------------------
        /// <summary>
        /// The reply's status code, 0 when there is none.
        /// </summary>
        public int BasicResponse
        {
            get { return iBasicResponse; }
        }
        // --------------------------------------------------------------
        /// <summary>
        /// The offset of the body's first byte.
        /// </summary>
        public int HeadersEnd
        {
            get { return iHeadersEnd; }
        }
        // --------------------------------------------------------------
        /// <summary>
        /// The Content-Length header, 0 when there is none.
        /// </summary>
        public int ContentLength
        {
            get { return iContentLength; }
        }
        // --------------------------------------------------------------
        /// <summary>
        /// The file name of Content-Disposition, else the last segment of the URL's path.
        /// </summary>
        public string FileName
        {
            get { return sFileName; }
        }
        // --------------------------------------------------------------
        private int iBasicResponse = 0;
        private int iHeadersEnd = 0;
        private int iContentLength = 0;
        private string sFileName = string.Empty;
    }
}
