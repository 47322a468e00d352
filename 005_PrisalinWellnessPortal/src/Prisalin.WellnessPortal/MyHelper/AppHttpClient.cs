/*
 * Wraps one shared HttpClient for the app's web API calls. Each public method builds a request
 * through Request, which resolves the address and adds a JSON Accept header and, when asked, the
 * current Bearer token. Send then buffers the body and turns a network failure into null. Callers
 * must check for a null response as well as the status code.
 */
using LUMISOFT.MyWellnessPortal;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace Prisalin.WellnessPortal.MyHelper
{
    /// <summary>
    /// The app's client of its web API: paths are relative to MyWellness.WebURI (absolute URIs pass through), and the
    /// session's Bearer token is read at each request. A call that fails to reach the server answers null.
    /// </summary>
    public class AppHttpClient
    {
        /// <summary>
        /// This client is static and shared by all instances. Headers go on each request rather
        /// than here, so a changed token takes effect on the next call.
        /// </summary>
        static readonly HttpClient client = new HttpClient();

        static HttpRequestMessage Request(HttpMethod method, string uri, bool withToken = true)
        {
            // Relative paths are joined by plain concatenation: "/api/X" becomes WebURI +
            // "/api/X", so the path needs its own leading slash if WebURI has none.
            var target = uri.StartsWith("http://") || uri.StartsWith("https://") ? uri : MyWellness.WebURI + uri;
            var request = new HttpRequestMessage(method, target);
            request.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            var token = MyWellness.access_token?.access_token;
            if (withToken && token != null)
                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
            return request;
        }

        static async Task<HttpResponseMessage> Send(HttpRequestMessage request)
        {
            try
            {
                var response = await client.SendAsync(request);
                // Buffering reads the whole body before returning, so callers can read the
                // content, even more than once, after the call.
                await response.Content.LoadIntoBufferAsync();
                return response;
            }
            catch (HttpRequestException)
            {
                // Only HttpRequestException becomes null; cancellations and timeouts still throw
                // to the caller.
                return null;
            }
        }

        static StringContent Json(string json) => new StringContent(json, Encoding.UTF8, "application/json");

        public Task<HttpResponseMessage> GetAsync(string uri) => Send(Request(HttpMethod.Get, uri));

        public Task<HttpResponseMessage> GetWithoutBaseAddressAsync(string absoluteUrl) => Send(Request(HttpMethod.Get, absoluteUrl, false));

        public Task<HttpResponseMessage> Post(string uri, string json)
        {
            var request = Request(HttpMethod.Post, uri);
            request.Content = Json(json);
            return Send(request);
        }

        public Task<HttpResponseMessage> Post(string uri, HttpContent content)
        {
            var request = Request(HttpMethod.Post, uri);
            request.Content = content;
            return Send(request);
        }

        public Task<HttpResponseMessage> PostWithoutBaseAddressAsync(string absoluteUrl, string json)
        {
            var request = Request(HttpMethod.Post, absoluteUrl, false);
            request.Content = Json(json);
            return Send(request);
        }

        public Task<HttpResponseMessage> Put(string uri, string json)
        {
            var request = Request(HttpMethod.Put, uri);
            request.Content = Json(json);
            return Send(request);
        }

        public Task<HttpResponseMessage> Delete(string uri) => Send(Request(HttpMethod.Delete, uri));
    }
}
