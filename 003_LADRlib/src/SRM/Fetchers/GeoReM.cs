/*
 * Fetches reference-material data over HTTP from a GeoReM server whose base address comes from the
 * program options. GetStandards downloads a query page and scrapes the value and label of each
 * option in its reference-name select list into a dictionary. GetStandardCompositionFile posts one
 * of those values back, pulls a file path out of the reply and downloads that file as text. Both
 * report through out parameters: true with an empty error message on success, otherwise false with
 * a message, and any exception is caught and turned into that false result.
 */
using LADRlib.Util;
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Data.SqlClient;
using System.IO;
using System.Linq;

namespace LADRlib.SRM.Fetchers
{
	public static class GeoReM
	{
		/// <summary>
		/// The server's address, from the program option "Program.GeoReMServer".
		/// </summary>
		public static string GeoRemURL
		{
			// Read from the options on every access, and joined to page names by plain
			// concatenation, so the stored value must already end with its separator.
			get { return LADRlibSystem.SystemConfig.Options.GetOption("Program.GeoReMServer").StringValue; }
		}

		/// <summary>
		/// ReturnList maps each option value to its display text; a later option with the same
		/// value overwrites the earlier one.
		/// </summary>
		public static bool GetStandards(out Dictionary<string, string> ReturnList, out string ErrorMessage)
		{
			try
			{

				string SubURL = "sample_query_pref.asp";

				string response;
                // Sends a Referer and a browser-style user-agent header with the request, and
                // decodes the returned bytes as UTF-8.
                using (System.Net.WebClient client = new System.Net.WebClient())
                {
                    client.Headers.Add("Referer", "http://georem.mpch-mainz.gwdg.de/sample_query_pref_txt.asp");
                    client.Headers.Add("user-agent", "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; .NET CLR 1.0.3705;)");
                    byte[] responsebytes = client.DownloadData(GeoRemURL + SubURL);
                    response = System.Text.Encoding.UTF8.GetString(responsebytes);
                }
                ReturnList = new Dictionary<string, string>();

                string startpattern = "<select name=\"refnames\"";
                string endpattern = "</select>";

                // Takes the text between the opening select tag and the next closing select tag;
                // both must be found past the start of the page, otherwise no options are read and
                // the method fails below.
                int startind = response.IndexOf(startpattern);
                int endind = response.IndexOf(endpattern,startind);
                if (startind > 0 && endind > 0)
                {
                    string OptionsText = response.Substring(startind + startpattern.Length,endind-startind-startpattern.Length);
                    
                    int ReadPosition = 0;
                    // Each pass reads one option, for example <option value="X1">Label
                    // one</option> gives val X1 and nam Label one; ReadPosition then moves one
                    // character past where that option's </option> begins.
                    while(ReadPosition < OptionsText.Length)
                    {
                        string LT = "<option value=\"";
                        string GT = "\"";

                        int ltind = OptionsText.IndexOf(LT, ReadPosition);
                        int gtind = OptionsText.IndexOf(GT, ltind + LT.Length);

                        string val = "";
                        if (ltind > 0 && gtind > 0)
                        {
                            int nextstart = ltind + LT.Length;
                            int strsize = gtind - ltind - LT.Length;
                            val = OptionsText.Substring(nextstart,strsize);
                        }

                        string LT2 = "\">";
                        string GT2 = "</option>";

                        int ltind2 = OptionsText.IndexOf(LT2, gtind);
                        int gtind2 = OptionsText.IndexOf(GT2, ltind2 + LT2.Length);

                        string nam = "";
                        if (ltind2 > 0 && gtind2 > 0)
                        {
                            int nextstart = ltind2 + LT2.Length;
                            int strsize = gtind2 - ltind2 - LT2.Length;
                            nam = OptionsText.Substring(nextstart, strsize);
                        }

                        ReadPosition = gtind2 + 1;

                        // The loop ends at the first option that lacks a value or a label, so any
                        // text after the last option stops the scan.
                        if (String.IsNullOrEmpty(val) || String.IsNullOrEmpty(nam))
                        {
                            break;
                        }
                        else
                        {
                            ReturnList[val] = nam;
                        }
                    }
                }

                // Success requires at least one option; a page of an unexpected shape gives an
                // empty dictionary and false.
                if (ReturnList.Count > 0)
                {
                    ErrorMessage = "";
                    return true;

                }
                else
                {
                    ErrorMessage = "Unable to reach GeoRem server, or server did not respond with a list of reference materials.";
                    return false;

                }
            }
			catch (Exception ex)
			{
				ReturnList = new Dictionary<string, string>();
				ErrorMessage = ex.Message;
				return false;
			}
		}

        /// <summary>
        /// SRM is an option value as returned by GetStandards, sent as the prefvalues form field.
        /// </summary>
        public static bool GetStandardCompositionFile(string SRM,out string FileContents, out string ErrorMessage)
        {
			try
			{
                string response;
				string SubURL = "sample_query_pref_txt.asp";
                List<Tuple<string, string>> Parameters = new List<Tuple<string, string>>();
                Parameters.Add(new Tuple<string, string>("prefvalues", SRM));
                
                // A failed POST or a reply of 100 characters or fewer counts as failure.
                if ((Www.BasicHttpPOST(GeoRemURL + SubURL, Parameters, out response)) && (response.Length > 100))
				{
                    string StartPattern = "javascript:checkIE('/";
                    string EndPattern = "',";
                    // The reply must contain both path markers and must not contain the server's
                    // error text.
                    if (!response.Contains(StartPattern) | !response.Contains(EndPattern) | response.Contains("An error occurred on the server when processing the URL"))
                    {
                        FileContents = "";
                        ErrorMessage = "Server did not respond with a valid RM composition file.";
                        return false;
                    }

                    int startind = response.IndexOf(StartPattern);
                    int endind = response.IndexOf(EndPattern, startind);
                    if (startind > 0 && endind > 0)
                    {
                        // Takes the path between the markers; for example, a reply containing
                        // checkIE('/a/b.txt', yields a/b.txt, which is appended to the base
                        // address for the download.
                        string nextsub = response.Substring(startind + StartPattern.Length, endind - startind - StartPattern.Length);
                        string url = GeoRemURL + "download_header.asp?virtpath=" + nextsub + "&fil=" + System.IO.Path.GetFileName(nextsub);

                        FileContents = "";                        
                        using (System.Net.WebClient client = new System.Net.WebClient())
                        {
                            client.Headers.Add("Referer", "http://georem.mpch-mainz.gwdg.de/sample_query_pref_txt.asp");
                            client.Headers.Add("user-agent", "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; .NET CLR 1.0.3705;)");
                            FileContents = client.DownloadString(GeoRemURL + nextsub);

                            // The bytes are decoded as UTF-8, and this is the text FileContents
                            // holds on return.
                            byte[] responsebytes = client.DownloadData(GeoRemURL + nextsub);
                            FileContents = System.Text.Encoding.UTF8.GetString(responsebytes);
                        }

                        ErrorMessage = "";
                        return true;

                    }


                }

                // Reached when the POST fails, the reply is too short, or the markers are not
                // found past the start of the reply.
                FileContents = "";
                ErrorMessage = "Unable to reach the GeoRem server or receive a useful respones.";
                return false;
			}
			catch (Exception ex)
			{
                FileContents = "";
                ErrorMessage = ex.Message;
                return false;
			}
        }
	}
}
