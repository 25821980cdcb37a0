// Stand-in for the SOA REST gateway (a server that cannot be had here): an HttpListener on
// loopback that keeps what it is sent, by path, and answers JSON with the success/message
// convention SoaClient reads (010's client also reads code).
//   POST/PUT/PATCH path  -> keeps the JSON body under path: {"success":true,"code":2000,"message":"ok","data":body}
//   GET path             -> what path holds: {"success":true,"code":2000,"data":[bodies]}, or 404 if nothing
//   DELETE path          -> forgets path
//   a body that is no JSON -> 400 {"success":false,"code":400,"message":...}
// Run: SoaGateway.exe [port]  (default 8089), stop with Enter.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SoaGateway
{
    /// <summary>
    /// Serves requests one at a time on a background thread that the constructor starts, and leaves
    /// that loop once Dispose stops the listener and GetContext throws. Each request is handled
    /// under a lock on Received, the same object a caller can lock to read Received and
    /// LastHeaders. LastHeaders holds only the latest request's headers.
    /// </summary>
    public sealed class Gateway : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        public readonly Dictionary<string, List<JToken>> Received = new Dictionary<string, List<JToken>>();
        public System.Collections.Specialized.NameValueCollection LastHeaders;
        public readonly string Url;

        public Gateway(int port)
        {
            Url = $"http://127.0.0.1:{port}/";
            listener.Prefixes.Add(Url);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); } catch { return; }
                var path = ctx.Request.Url.AbsolutePath.Trim('/');
                var body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
                int status = 200;
                object reply;
                lock (Received)
                {
                    LastHeaders = ctx.Request.Headers;
                    switch (ctx.Request.HttpMethod)
                    {
                        case "GET":
                            if (Received.ContainsKey(path))
                                reply = new { success = true, code = 2000, message = "ok", data = Received[path] };
                            else
                            {
                                status = 404;
                                reply = new { success = false, code = 404, message = "nothing at " + path };
                            }
                            break;
                        case "DELETE":
                            Received.Remove(path);
                            reply = new { success = true, code = 2000, message = "ok" };
                            break;
                        default:
                            try
                            {
                                var data = JToken.Parse(body);
                                if (!Received.ContainsKey(path))
                                    Received[path] = new List<JToken>();
                                Received[path].Add(data);
                                reply = new { success = true, code = 2000, message = "ok", data };
                            }
                            catch (JsonReaderException ex)
                            {
                                status = 400;
                                reply = new { success = false, code = 400, message = ex.Message };
                            }
                            break;
                    }
                }
                var bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(reply));
                ctx.Response.StatusCode = status;
                ctx.Response.ContentType = "application/json";
                ctx.Response.ContentLength64 = bytes.Length;
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                ctx.Response.Close();
            }
        }

        public void Dispose()
        {
            listener.Stop();
            listener.Close();
        }

        public static void Main(string[] args)
        {
            using (var gateway = new Gateway(args.Length > 0 ? int.Parse(args[0]) : 8089))
            {
                Console.WriteLine("SOA gateway stand-in at " + gateway.Url + " (Enter stops it)");
                Console.ReadLine();
            }
        }
    }
}
