using System.Collections.Specialized;

namespace LADRlib.Util
{
    /// <summary>
    /// Sending program error reports to a server.
    /// </summary>
    public static class Telemetry
    {
        /// <summary>
        /// Posts an error report (form field "report") to the address in the program option
        /// "Program.ErrorReportServer". Fails, with the reason in ErrorMessage, when no address is
        /// set, the server cannot be reached or it gives no answer.
        /// </summary>
        public static bool UploadErrorReport(string Report, out string ErrorMessage)
        {
            ModularOption Address = LADRlibSystem.SystemConfig?.Options?.GetOption("Program.ErrorReportServer");
            if (Address == null || string.IsNullOrWhiteSpace(Address.StringValue))
            {
                ErrorMessage = "No error report server is set (option \"Program.ErrorReportServer\").";
                return false;
            }

            NameValueCollection Data = new NameValueCollection();
            Data.Add("report", Report);
            return LADRWebRequest.POST(Address.StringValue.Trim(), Data, out string Response, out ErrorMessage);
        }
    }
}
