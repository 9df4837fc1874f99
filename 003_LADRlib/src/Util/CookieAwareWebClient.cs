/*
 * A WebClient that keeps cookies across its requests: each HTTP request it sends uses one shared
 * CookieContainer, and the cookies of the latest HTTP response are kept for the caller to read.
 */
using System;
using System.Net;

namespace LADRlib.Util
{
    public class CookieAwareWebClient : WebClient
    {
        public CookieContainer CookieContainer { get; set; }
        public CookieCollection ResponseCookies { get; set; }
        /// <summary>
        /// The parameterless constructor starts with an empty container; the other lets several
        /// clients share one.
        /// </summary>
        public CookieAwareWebClient() : this(new CookieContainer()) { }
        public CookieAwareWebClient(CookieContainer cookies)
        {
            this.CookieContainer = cookies;
        }

        protected override WebRequest GetWebRequest(Uri address)
        {
            var request = base.GetWebRequest(address);
            if (request is HttpWebRequest)
            {
                (request as HttpWebRequest).CookieContainer = this.CookieContainer;
            }
            HttpWebRequest httpRequest = (HttpWebRequest)request;
            // Gzip and deflate responses are decompressed before the caller reads them.
            httpRequest.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
            return httpRequest;
        }

        protected override WebResponse GetWebResponse(WebRequest request)
        {
            var response = base.GetWebResponse(request);
            if (response is HttpWebResponse)
            {
                // Replaced on every HTTP response, so this holds only the latest response's
                // cookies.
                ResponseCookies = (response as HttpWebResponse).Cookies;
            }                
            return response;
        }
    }
}
