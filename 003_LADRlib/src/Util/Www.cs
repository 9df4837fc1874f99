/*
 * Sends HTTP POST requests and returns the body the server answers with. One method sends
 * URL-encoded form fields; the other builds a multipart/form-data body that carries form fields
 * and file contents read from disk. Both follow no redirects, send the default credentials and use
 * a fresh cookie container per call. Both report success through the return value. Any exception,
 * from a bad URL to an unreadable file or an HTTP error status, is caught and returns false,
 * leaving the exception message in ServerResponse.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;
using System.Web;
using System.IO;

namespace LADRlib.Util
{
    public static class Www
    {
        public static bool BasicHttpPOST(string url, List<Tuple<string, string>> PostParams, out string ServerResponse)
        {
            bool ReturnValue = false;
            try
            {
                HttpWebRequest webrequest = (HttpWebRequest)WebRequest.Create(url);

                List<string> poststuff = new List<string>();
                foreach (var item in PostParams)
                {
                    // Each name and value is URL-encoded, so [("a","1 2"),("b","x")] becomes
                    // a=1+2&b=x after the join below.
                    poststuff.Add(HttpUtility.UrlEncode(item.Item1) + "=" + HttpUtility.UrlEncode(item.Item2));
                }

                // ASCII is enough here because URL encoding leaves only ASCII characters.
                byte[] bytes = System.Text.Encoding.ASCII.GetBytes(String.Join("&", poststuff.ToArray()));

                // Set the Method property to 'POST' to post data to the URI.
                webrequest.Method = "POST";

                // Set the ContentType property of the WebRequest.   
                webrequest.ContentType = "application/x-www-form-urlencoded";

                // Set the ContentLength property of the WebRequest.   
                webrequest.ContentLength = bytes.Length;

                webrequest.Referer = url;
                webrequest.UserAgent = "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; .NET CLR 1.0.3705;)";
                webrequest.KeepAlive = true;
                webrequest.Credentials = System.Net.CredentialCache.DefaultCredentials;
                // With redirects off, a 3xx answer is read as the response instead of being
                // followed.
                webrequest.AllowAutoRedirect = false;
                webrequest.CookieContainer = new CookieContainer();
                // The headers and ContentLength must all be set before this stream is opened, and
                // the bytes written must match that length.
                using (Stream os = webrequest.GetRequestStream())
                {
                    os.Write(bytes, 0, bytes.Length);
                }

                // GetResponse throws for error status codes, which lands in the catch below.
                var HttpResponse = (HttpWebResponse)webrequest.GetResponse();

                // Get the stream associated with the response.
                ServerResponse = new System.IO.StreamReader(HttpResponse.GetResponseStream()).ReadToEnd();
                ReturnValue = true;
            }
            catch (Exception exc)
            {
                ServerResponse = exc.Message;
            }
            return ReturnValue;
        }
        public static bool HttpPOST(string url, List<Tuple<string, string>> PostParams, List<Tuple<string, string>> PostFiles, out string ServerResponse)
        {
            bool ReturnValue = false;

            try
            {
                //String Data to post;
                string Boundary = "---------------------------" + DateTime.Now.Ticks.ToString("x");
                // Every part starts with CRLF, two dashes and the boundary, so the part before it
                // needs no line ending of its own.
                byte[] startBoundaryBytes = System.Text.Encoding.ASCII.GetBytes("\r\n--" + Boundary + "\r\n");


                //Request
                HttpWebRequest webrequest = (HttpWebRequest)WebRequest.Create(url);
                // The boundary, built from the tick count in hex, is announced in this header so
                // the server can split the parts.
                webrequest.ContentType = "multipart/form-data; boundary=" + Boundary;
                webrequest.Method = "POST";
                webrequest.KeepAlive = true;
                webrequest.Credentials = System.Net.CredentialCache.DefaultCredentials;
                webrequest.AllowAutoRedirect = false;
                webrequest.CookieContainer = new CookieContainer();
                webrequest.UserAgent = "Mozilla/5.0 (X11; Linux x86_64; rv:45.9) Gecko/20100101 Goanna/3.0 Firefox/45.9 PaleMoon/27.0.3";
                webrequest.Referer = url;

                using (Stream reqStream = webrequest.GetRequestStream())
                {

                    //Posting form params
                    string headerTemplate = "Content-Disposition: form-data; name=\"{0}\"\r\n\r\n{1}";
                    if (PostParams != null)
                    {
                        foreach (var item in PostParams)
                        {
                            reqStream.Write(startBoundaryBytes, 0, startBoundaryBytes.Length);
                            // Names and values are URL-encoded here as well, so the server
                            // receives them in encoded form, for example a space as +.
                            string header = string.Format(headerTemplate, HttpUtility.UrlEncode(item.Item1), HttpUtility.UrlEncode(item.Item2));
                            byte[] headerbytes = System.Text.Encoding.ASCII.GetBytes(header);
                            reqStream.Write(headerbytes, 0, headerbytes.Length);
                        }
                        // With PostParams set, one boundary is written after the last field to
                        // open the first file part; every later file part writes its own leading
                        // boundary.
                        reqStream.Write(startBoundaryBytes, 0, startBoundaryBytes.Length);
                    }


                    //Posting file content
                    string fileTemplate = "Content-Disposition: form-data; name=\"{0}\"; filename=\"{1}\"\r\nContent-Type: {2}\r\n\r\n";
                    if (PostFiles != null)
                    {
                        // True when the params block has already written the boundary for the
                        // first file; cleared after the first file, so each later file writes its
                        // own.
                        bool boundaryWritten = PostParams != null;
                        foreach (var item in PostFiles)
                        {
                            if (!boundaryWritten)
                                reqStream.Write(startBoundaryBytes, 0, startBoundaryBytes.Length);
                            boundaryWritten = false;
                            // Item2 is the file path. It picks the MIME type by extension, fills
                            // the filename header in URL-encoded form and is opened for reading,
                            // while Item1 is the field name.
                            var mimeType = MimeMapping.GetMimeMapping(item.Item2);
                            string header = string.Format(fileTemplate, HttpUtility.UrlEncode(item.Item1), HttpUtility.UrlEncode(item.Item2), mimeType);
                            byte[] headerbytes = System.Text.Encoding.ASCII.GetBytes(header);
                            reqStream.Write(headerbytes, 0, headerbytes.Length);
                            using (FileStream fileStream = new FileStream(item.Item2, FileMode.Open, FileAccess.Read))
                            {
                                byte[] buffer = new byte[4096];
                                int bytesRead = 0;
                                // The file is copied in 4096-byte chunks, so it is never held in
                                // memory whole.
                                while ((bytesRead = fileStream.Read(buffer, 0, buffer.Length)) != 0)
                                {
                                    reqStream.Write(buffer, 0, bytesRead);
                                }
                                fileStream.Close();
                            }
                        }
                    }
                    // The closing boundary ends with two extra dashes, which mark the end of the
                    // body.
                    byte[] trailer = System.Text.Encoding.ASCII.GetBytes("\r\n--" + Boundary + "--\r\n");
                    reqStream.Write(trailer, 0, trailer.Length);
                    reqStream.Close();
                }



                using (WebResponse response = webrequest.GetResponse())
                {
                    // The whole response body is read into one string.
                    StreamReader sr = new StreamReader(response.GetResponseStream());

                    ServerResponse = sr.ReadToEnd();

                    ReturnValue = true;

                    response.Close();
                }
            }
            catch (Exception exc)
            {
                ServerResponse = exc.Message;
            }

            return ReturnValue;
        }
    }
}
