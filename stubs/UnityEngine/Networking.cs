// Stand-in for the Unity engine's web requests (UnityEngine.Networking): UnityWebRequest makes a real
// HTTP request with System.Net.Http. Send/SendWebRequest carry it out at once (waiting at most
// `timeout` seconds, 5 when unset) and give an operation that is already done, so a coroutine that
// yields it goes on in the next frame with the answer in.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;

namespace UnityEngine.Networking
{
    public class UnityWebRequestAsyncOperation : AsyncOperation { }

    public abstract class UploadHandler : IDisposable
    {
        internal byte[] payload;

        public byte[] data { get { return payload; } }
        public string contentType { get; set; }

        public void Dispose() { }
    }

    public sealed class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data)
        {
            payload = data;
            contentType = "application/octet-stream";
        }
    }

    public abstract class DownloadHandler : IDisposable
    {
        internal byte[] received;

        public string text { get { return received == null ? "" : Encoding.UTF8.GetString(received); } }

        public void Dispose() { }
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler { }

    public class UnityWebRequest : IDisposable
    {
        public const string kHttpVerbGET = "GET";
        public const string kHttpVerbPUT = "PUT";

        const int DefaultTimeoutSeconds = 5;
        static readonly HttpClient client = new HttpClient(new SocketsHttpHandler
        {
            Proxy = new LoopbackBypass(HttpClient.DefaultProxy),
            AllowAutoRedirect = true,
        }) { Timeout = System.Threading.Timeout.InfiniteTimeSpan };

        readonly Dictionary<string, string> requestHeaders = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        bool sent, disposed;

        public string url { get; set; }
        public string method { get; set; } = kHttpVerbGET;
        public UploadHandler uploadHandler { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        /// <summary>Seconds; 0 means the engine's "none", for which the stand-in still waits at most 5 s.</summary>
        public int timeout { get; set; }

        public long responseCode { get; private set; }

        public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler)
        {
            this.url = url;
            this.method = method;
            this.downloadHandler = downloadHandler;
            this.uploadHandler = uploadHandler;
        }

        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest(uri, kHttpVerbGET, new DownloadHandlerBuffer(), null);
        }

        public static UnityWebRequest Put(string uri, string bodyData)
        {
            return Put(uri, Encoding.UTF8.GetBytes(bodyData ?? ""));
        }

        public static UnityWebRequest Put(string uri, byte[] bodyData)
        {
            return new UnityWebRequest(uri, kHttpVerbPUT, new DownloadHandlerBuffer(), new UploadHandlerRaw(bodyData));
        }

        public void SetRequestHeader(string name, string value)
        {
            if (string.IsNullOrEmpty(name)) throw new ArgumentException("Cannot set a Request Header with a null or empty name");
            if (value == null) throw new ArgumentException("Cannot set a Request header with a null");
            if (sent) throw new InvalidOperationException("UnityWebRequest has already been sent; cannot modify headers");
            requestHeaders[name] = value;
        }

        [Obsolete("UnityWebRequest.Send is obsolete. Use SendWebRequest instead.")]
        public UnityWebRequestAsyncOperation Send() { return SendWebRequest(); }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (disposed) throw new ObjectDisposedException(nameof(UnityWebRequest));
            if (sent) throw new InvalidOperationException("UnityWebRequest has already been sent; cannot begin sending the request again");
            sent = true;
            var op = new UnityWebRequestAsyncOperation();
            Perform();
            op.Finish();
            return op;
        }

        void Perform()
        {
            if (!Uri.TryCreate(url, UriKind.Absolute, out Uri target) || (target.Scheme != "http" && target.Scheme != "https"))
            {
                Fail();
                return;
            }
            using (var request = new HttpRequestMessage(new HttpMethod(method ?? kHttpVerbGET), target))
            using (var cancel = new CancellationTokenSource(TimeSpan.FromSeconds(timeout > 0 ? timeout : DefaultTimeoutSeconds)))
            {
                if (uploadHandler != null && uploadHandler.data != null)
                {
                    request.Content = new ByteArrayContent(uploadHandler.data);
                    if (!string.IsNullOrEmpty(uploadHandler.contentType))
                        request.Content.Headers.TryAddWithoutValidation("Content-Type", uploadHandler.contentType);
                }
                foreach (KeyValuePair<string, string> h in requestHeaders)
                {
                    if (request.Content != null && h.Key.StartsWith("Content-", StringComparison.OrdinalIgnoreCase))
                    {
                        request.Content.Headers.Remove(h.Key);
                        request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    }
                    else request.Headers.TryAddWithoutValidation(h.Key, h.Value);
                }
                request.Headers.ExpectContinue = false;
                try
                {
                    using (HttpResponseMessage response = client.Send(request, HttpCompletionOption.ResponseContentRead, cancel.Token))
                    {
                        responseCode = (long)response.StatusCode;
                        var body = new MemoryStream();
                        using (Stream s = response.Content.ReadAsStream(cancel.Token)) s.CopyTo(body);
                        if (downloadHandler != null) downloadHandler.received = body.ToArray();
                    }
                }
                catch (OperationCanceledException) { Fail(); }
                catch (HttpRequestException) { Fail(); }
                catch (IOException) { Fail(); }
            }
        }

        void Fail()
        {
            responseCode = 0;
        }

        public void Dispose()
        {
            if (disposed) return;
            disposed = true;
            downloadHandler?.Dispose();
            uploadHandler?.Dispose();
        }

        // Requests to this machine never go through a proxy.
        sealed class LoopbackBypass : IWebProxy
        {
            readonly IWebProxy inner;
            public LoopbackBypass(IWebProxy inner) { this.inner = inner; }
            public ICredentials Credentials { get { return inner?.Credentials; } set { if (inner != null) inner.Credentials = value; } }
            public Uri GetProxy(Uri destination) { return IsBypassed(destination) ? destination : inner.GetProxy(destination); }
            public bool IsBypassed(Uri host) { return inner == null || host.IsLoopback || inner.IsBypassed(host); }
        }
    }
}
