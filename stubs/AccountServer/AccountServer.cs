// Stand-in for the game's account web server, which is not rebuilt: a small HTTP server on
// 127.0.0.1 at a free port, started by the test or example that needs it. Accounts live in memory.
// GET {Endpoint}/{name}/ answers 200 with the stored JSON for a known account and 404 otherwise;
// PUT {Endpoint} with a JSON body creates (isNew true) or updates (isNew false) the account named
// by its "accountName" field and answers 200.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace AccountServer
{
    public sealed class StandInServer : IDisposable
    {
        private const string BasePath = "/accounts";
        private readonly HttpListener _listener = new HttpListener();
        private readonly Thread _thread;

        /// <summary>The value for AccountController.AccountsWebEndpoint: "http://127.0.0.1:{port}/accounts", no trailing slash.</summary>
        public string Endpoint { get; }

        /// <summary>Account name (decoded, e.g. "np$Guest") to the JSON body of its last PUT. Tests may read or seed it.</summary>
        public ConcurrentDictionary<string, string> Accounts { get; } = new ConcurrentDictionary<string, string>();

        public StandInServer()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            _listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            _listener.Start();
            Endpoint = "http://127.0.0.1:" + port + BasePath;
            _thread = new Thread(Serve) { IsBackground = true, Name = "AccountServer" };
            _thread.Start();
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException || e is InvalidOperationException)
                {
                    return;
                }
                try
                {
                    Handle(context.Request, context.Response);
                }
                catch (Exception)
                {
                    context.Response.Abort();
                }
            }
        }

        private void Handle(HttpListenerRequest request, HttpListenerResponse response)
        {
            // "np$Guest" may arrive as "np%24Guest".
            string path = Uri.UnescapeDataString(request.Url.AbsolutePath);
            if (request.HttpMethod == "GET" && path.StartsWith(BasePath + "/") && path.EndsWith("/"))
            {
                string name = path.Substring(BasePath.Length + 1, path.Length - BasePath.Length - 2);
                string json;
                bool known = Accounts.TryGetValue(name, out json);
                Answer(response, known ? 200 : 404, known ? json : "");
            }
            else if (request.HttpMethod == "PUT" && (path == BasePath || path == BasePath + "/"))
            {
                string body = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
                string name = AccountNameOf(body);
                if (string.IsNullOrEmpty(name))
                {
                    Answer(response, 400, "");
                    return;
                }
                // Create (isNew true) and update (isNew false) both keep the body as the account.
                Accounts[name] = body;
                Answer(response, 200, body);
            }
            else
            {
                Answer(response, 404, "");
            }
        }

        private static string AccountNameOf(string body)
        {
            try
            {
                using (JsonDocument document = JsonDocument.Parse(body))
                {
                    JsonElement root = document.RootElement, field;
                    if (root.ValueKind == JsonValueKind.Object && root.TryGetProperty("accountName", out field)
                        && field.ValueKind == JsonValueKind.String)
                    {
                        return field.GetString();
                    }
                }
            }
            catch (JsonException)
            {
            }
            return null;
        }

        private static void Answer(HttpListenerResponse response, int status, string json)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(json);
            response.StatusCode = status;
            response.ContentType = "application/json";
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();
        }

        public void Dispose()
        {
            _listener.Close();
            _thread.Join(1000);
        }
    }
}
