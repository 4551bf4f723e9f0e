/*
 * Makes the HTTP GET requests behind the master methods. RBIRestCall returns the raw response,
 * including non-success status codes, and returns null only after logging an exception such as a
 * timeout or network error, so callers must check for both. CalculatePageSize reports the length
 * of a page's text, or -1 on failure.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using RBIXMLMasters.RBIWeb;

namespace RBIXMLMasters
{
    /// <summary>
    /// This class is used to call RestAPI web services of RBI.
    /// Here we can call web service asynchronously and get the response to proceed further.
    /// </summary>
    class RestAPICalls
    {
        /// <summary>
        /// This method is used to make call to RBIAPI WS to get RBI masters.
        /// It will return a response once it gets success/failure from server.
        /// </summary>
        /// <param name="URL">string</param>
        /// <returns>HttpResponseMessage</returns>
        public static async Task<HttpResponseMessage> RBIRestCall(String URL)
        {
            try
            {
                // Each call gets its own client, which is disposed once the awaited response has
                // arrived.
                using (HttpClient client = new HttpClient())
                {
                    // Ten minutes, which allows for large master lists.
                    client.Timeout = new TimeSpan(0, 10, 0);

                    // ConfigureAwait(false) keeps the continuation off the caller's context, so
                    // callers that block with .Result do not deadlock waiting for that context.
                    return await client.GetAsync(URL).ConfigureAwait(false);
                }
            }
            catch (Exception ex)
            {
                ClsLogger objError = new ClsLogger();
                // The URL is logged as part of the function name to show which endpoint failed.
                objError.fnLogErrorInDB(ex.Message.ToString(), "MasterDetails await -" + URL, ex);
            }
            finally
            {
            }
            return null;
        }

        private static async Task<int> CalculatePageSize(string URL)
        {
            try
            {
                using (HttpClient httpClient = new HttpClient())
                {
                    string s = await httpClient.GetStringAsync(URL);
                    // The length is counted in characters of the decoded text, not in bytes.
                    return s.Length;
                }
            }
            catch (Exception)
            {
                return -1;
            }
        }
    }
}
