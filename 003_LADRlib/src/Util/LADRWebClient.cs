/*
 * Extends WebClient so that each request it creates gets the configured timeout for both the
 * connection and stream reads. HTTP requests also get a protocol version chosen by ConType:
 * HTTP/1.0 without chunking, or HTTP/1.1.
 */
using System;
using System.Net;

namespace LADRlib.Util
{
    /// <summary>
    /// WebClient class with timeout
    /// </summary>
    public class LADRWebClient : WebClient
    {
        /// <summary>
        /// Timeout value
        /// </summary>
        public TimeSpan Timeout { get; set; }

        /// <summary>
        /// Read inside GetWebRequest, so it must be set before a download or upload begins.
        /// </summary>
        public HttpConnectionType ConType = HttpConnectionType.Unrestricted;

        /// <summary>
        /// Creates a new instance of LADRWebClient
        /// </summary>
        /// <param name="timeout"></param>
        public LADRWebClient(TimeSpan timeout)
        {
            Timeout = timeout;
        }

        /// <summary>
        /// Returns request with properties
        /// </summary>
        /// <param name="uri"></param>
        /// <returns></returns>
        protected override WebRequest GetWebRequest(Uri uri)
        {
            WebRequest w = base.GetWebRequest(uri);
            if (w == null)
            {
                return null;
            }
            // TotalMilliseconds is truncated to an int, so 30 seconds becomes 30000 for both
            // timeouts.
            int TimeoutInt = (int)Timeout.TotalMilliseconds;
            w.Timeout = TimeoutInt;
            HttpWebRequest htw = w as HttpWebRequest;
            // Requests that are not HTTP get only the general Timeout.
            if (htw == null)
            {
                return w;
            }
            htw.ReadWriteTimeout = TimeoutInt;
            // Restricted forces HTTP/1.0 with chunked sending off; Unrestricted sets HTTP/1.1 and
            // leaves chunking as it was.
            switch (ConType)
            {
                case HttpConnectionType.Restricted:
                    htw.SendChunked = false;
                    htw.ProtocolVersion = HttpVersion.Version10;
                    break;

                case HttpConnectionType.Unrestricted:
                    htw.ProtocolVersion = HttpVersion.Version11;
                    break;

                default:
                    break;
            }
            return w;
        }
    }
}
