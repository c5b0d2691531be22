// Stand-in for the Unity engine's web requests (UnityEngine.Networking): UnityWebRequest makes a real
// HTTP request with System.Net.Http. Send carries it out at once (waiting at most 5 s) and gives an
// operation that is already done, so a coroutine that yields it goes on in the next frame with the
// answer in. A request that gets no answer has responseCode 0.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;

namespace UnityEngine.Networking
{
    /// <summary>
    /// Send builds one HttpRequestMessage from the stored method, URL, UTF-8 body and headers,
    /// copies the reply's status and text into responseCode and downloadHandler, and finishes the
    /// operation before returning it, so a failed request leaves the text empty.
    /// </summary>
    public class UnityWebRequestAsyncOperation : AsyncOperation { }

    public class DownloadHandler : IDisposable
    {
        internal string received = "";

        public string text { get { return received; } }

        public void Dispose() { }
    }

    public class UnityWebRequest : IDisposable
    {
        static readonly HttpClient client = new HttpClient(new HttpClientHandler { UseProxy = false }) { Timeout = TimeSpan.FromSeconds(5) };

        readonly string url;
        readonly HttpMethod method;
        readonly string body;
        readonly Dictionary<string, string> headers = new Dictionary<string, string>();

        public long responseCode { get; private set; }
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();

        UnityWebRequest(string url, HttpMethod method, string body)
        {
            this.url = url;
            this.method = method;
            this.body = body;
        }

        public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri, HttpMethod.Get, null); }

        public static UnityWebRequest Put(string uri, string bodyData) { return new UnityWebRequest(uri, HttpMethod.Put, bodyData ?? ""); }

        public void SetRequestHeader(string name, string value) { headers[name] = value; }

        public UnityWebRequestAsyncOperation Send()
        {
            var op = new UnityWebRequestAsyncOperation();
            try
            {
                using (var request = new HttpRequestMessage(method, url))
                {
                    if (body != null)
                    {
                        request.Content = new ByteArrayContent(Encoding.UTF8.GetBytes(body));
                    }
                    foreach (KeyValuePair<string, string> h in headers)
                    {
                        if (request.Content == null || !request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value))
                        {
                            request.Headers.TryAddWithoutValidation(h.Key, h.Value);
                        }
                    }
                    using (HttpResponseMessage response = client.Send(request))
                    {
                        responseCode = (long)response.StatusCode;
                        downloadHandler.received = response.Content.ReadAsStringAsync().Result;
                    }
                }
            }
            catch (Exception ex) when (ex is HttpRequestException || ex is OperationCanceledException || ex is InvalidOperationException || ex is UriFormatException)
            {
                responseCode = 0;
            }
            op.Finish();
            return op;
        }

        /// <summary>
        /// Frees nothing in this stub, unlike Unity, whose Dispose releases the request's native
        /// resources.
        /// </summary>
        public void Dispose() { }
    }
}
