/*
 * Runs GET and POST requests through LADRWebClient and reports the outcome as a bool plus an out
 * message instead of throwing. A one-time Init, guarded by a lock and a flag, sets process-wide
 * ServicePointManager options from the program configuration before the first request. Each
 * request sends a fixed User-Agent, and ConfigureClientdotNET picks the connection mode from the
 * target address.
 */
using System;
using System.Collections.Specialized;
using System.Net;
using System.Text;

namespace LADRlib.Util
{
    public static class LADRWebRequest
    {
        private static readonly object LockingObject = new object();
        /// <summary>
        /// Read without the lock by GET and POST; Init checks it again inside the lock so
        /// concurrent first calls configure only once.
        /// </summary>
        private static bool HasBeenInit = false;
        /// <summary>
        /// Fixed at dotNET here, which selects the branch that issues real requests.
        /// </summary>
        private static WebReqType ReqType = WebReqType.dotNET;

        /// <summary>
        /// A fixed product string followed by the build date text from VersionNumber.
        /// </summary>
        public static string UserAgent
        {
            get
            {
                return "LADR 1.1.07 " + VersionNumber.GetBuildDate();
            }
        }

        public static void Init()
        {
            lock (LockingObject)
            {
                if (HasBeenInit)
                {
                    return;
                }
                switch (ReqType)
                {
                    case WebReqType.dotNET:
                        // ServicePointManager settings apply to the whole process, not just to
                        // requests made here.
                        System.Net.ServicePointManager.Expect100Continue = true;
                        // "Auto" and any unrecognised value leave the process's default security
                        // protocol unchanged.
                        switch (LADRlibSystem.SystemConfig.Options.GetOption("Program.SecurityProtocolType").StringValue)
                        {
                            case "Auto": //Do not change to anything
                                break;
                            case "Tls12":
                                System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                                break;
                            case "Tls11":
                                System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls11;
                                break;
                            case "Tls":
                                System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls;
                                break;
                            case "Ssl3":
                                System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;
                                break;
                            default:
                                break;
                        }
                        break;

                    case WebReqType.Rebex:
                        break;

                    default:
                        break;
                }
                HasBeenInit = true;
            }
        }

        private static void ConfigureClientdotNET(LADRWebClient dotNETWebClient, string uri)
        {
            dotNETWebClient.Headers.Add(HttpRequestHeader.UserAgent, UserAgent);
            // Only these three fixed addresses, compared exactly, get HTTP/1.1; every other
            // address, even one differing only by a trailing slash or query, gets HTTP/1.0 without
            // chunking.
            if (uri == "https://vendor.example/vc.php?s=ladr" || uri == "https://lic.vendor.example/" || uri == "https://vendor.example/")
            {
                dotNETWebClient.ConType = HttpConnectionType.Unrestricted;
            }
            else
            {
                dotNETWebClient.ConType = HttpConnectionType.Restricted;
            }
        }

        public static bool GET(string uri, out string Response, out string ErrorMessage)
        {
            if (!HasBeenInit)
            {
                Init();
            }
            Response = "";
            ErrorMessage = "";
            try
            {
                switch (ReqType)
                {
                    case WebReqType.dotNET:
                        // GET allows 30 seconds for connecting and reading; POST allows 60.
                        using (LADRWebClient Client = new LADRWebClient(TimeSpan.FromSeconds(30)))
                        {
                            ConfigureClientdotNET(Client, uri);
                            Response = Client.DownloadString(uri);
                        }
                        break;

                    case WebReqType.Rebex:
                        break;

                    default:
                        break;
                }
                // An empty or whitespace response is thrown and caught below, so it surfaces as
                // false with the message "Empty response.".
                if (string.IsNullOrEmpty(Response) | string.IsNullOrWhiteSpace(Response))
                {
                    throw new Exception("Empty response.");
                }
                return true;
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
                return false;
            }
        }

        public static bool POST(string uri, NameValueCollection data, out string Response, out string ErrorMessage)
        {
            if (!HasBeenInit)
            {
                Init();
            }
            Response = "";
            ErrorMessage = "";
            try
            {
                switch (ReqType)
                {
                    case WebReqType.dotNET:
                        using (LADRWebClient Client = new LADRWebClient(TimeSpan.FromSeconds(60)))
                        {
                            ConfigureClientdotNET(Client, uri);
                            // UploadValues sends data as a form-encoded body; the reply bytes are
                            // decoded as UTF-8 and trimmed.
                            byte[] RecvdData = Client.UploadValues(uri, "POST", data);
                            Response = Encoding.UTF8.GetString(RecvdData).Trim();
                        }
                        break;

                    case WebReqType.Rebex:
                        // Currently not implemented
                        break;

                    default:
                        break;
                }
                if (string.IsNullOrEmpty(Response) | string.IsNullOrWhiteSpace(Response))
                {
                    throw new Exception("Empty response.");
                }
                return true;
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
                return false;
            }
        }
    }
}
