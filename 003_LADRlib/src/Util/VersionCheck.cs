/*
 * Asks a fixed list of servers for the newest published version string and compares it with the
 * version written into the code. It stops at the first server that answers with a parsable
 * version. Versions are compared as decimals, formed by dropping the dots and prefixing "0.".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using LADRlib.Misc;

namespace LADRlib.Util
{
    public static class VersionCheck
    {
        public enum VersionCheckResult { Failed, NewVersionAvailable, HaveLatestVersion }

        public static VersionCheckResult CheckVersion(out string NewVersion)
        {
            NewVersion = "";

            if (Net.IsNetworkAvailable() == false)
            {
                return VersionCheckResult.Failed;
            }

            List<string> Servers = new List<string>();
            Servers.Add("https://teltefen.com/vc.php?s=ladr");
            // The two fallback servers receive the same request path as Base64 text in the q query
            // parameter.
            Servers.Add("https://teltefen.asia/?q=" + Convert.ToBase64String(Encoding.ASCII.GetBytes("vc.php?s=ladr")));
            Servers.Add("https://teltefen.co.uk/?q=" + Convert.ToBase64String(Encoding.ASCII.GetBytes("vc.php?s=ladr")));

            //Make order random
            if (LADRlibSystem.DEVELOPMENT_VERSION == true)
            {
                Rand.Shuffle(Servers);
            }
            double CurrentVersion;
            // "1.1.07" becomes "0.1107", which parses as 0.1107.
            if (Parsing.TryParseDouble("0." + "1.1.07".Replace(".", ""), out CurrentVersion) == false)
            {
                return VersionCheckResult.Failed;
            }

            foreach (var url in Servers)
            {
                string vcResponse;
                if (LADRWebRequest.GET(url, out NewVersion, out vcResponse) == true)
                {
                    double OnlineVersion;
                    // For example, an answer of "1.2.0" becomes 0.120, which exceeds 0.1107 and
                    // yields NewVersionAvailable; an unparsable answer moves on to the next
                    // server.
                    if (Parsing.TryParseDouble("0." + NewVersion.Replace(".", ""), out OnlineVersion) == false)
                    {
                        continue;
                    }
                    else
                    {
                        if (OnlineVersion > CurrentVersion)
                        {
                            return VersionCheckResult.NewVersionAvailable;
                        }
                        else
                        {
                            return VersionCheckResult.HaveLatestVersion;
                        }
                    }
                }
                else
                {
                    // A failed request falls through to the next server; the error is logged only
                    // in development builds.
                    if (LADRlibSystem.DEVELOPMENT_VERSION == true)
                    {
                        LADRlibSystem.AddToSystemLog(ActionLog.ErrorLevel.Lv1_Warning, "DEBUG: Unable to reach version check server " + url + ". Error: " + vcResponse);
                    }
                }
            }

            // Reached when no server returned a parsable version; NewVersion then holds whatever
            // the last request set.
            return VersionCheckResult.Failed;
        }
    }
}
