/*
 * Runs a small HTTP server for tests. The constructor picks a free loopback port, registers it as
 * an HttpListener prefix and starts a background thread that serves requests one at a time. For
 * each request it reads the whole body as UTF-8, passes it with the request to the handler, and
 * writes the returned status and text. Dispose stops the listener, which makes the waiting
 * GetContext throw and ends the loop.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Program.Tests
{
    /// <summary>
    /// An HttpListener on a free loopback port; each request is answered by the handler given.
    /// </summary>
    public sealed class LoopbackHttp : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        public readonly string Url;

        /// <summary>A loopback port that nothing listens on now.</summary>
        public static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        public LoopbackHttp(Func<HttpListenerRequest, string, (int, string)> handler)
        {
            // HttpListener prefixes must end with '/', and callers add paths such as "a" directly
            // after Url.
            Url = $"http://127.0.0.1:{FreePort()}/";
            listener.Prefixes.Add(Url);
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext ctx;
                    // After Stop or Close, GetContext throws, and the thread ends here.
                    try { ctx = listener.GetContext(); } catch { return; }
                    string body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
                    var (status, reply) = handler(ctx.Request, body);
                    var bytes = Encoding.UTF8.GetBytes(reply);
                    ctx.Response.StatusCode = status;
                    // The length is the UTF-8 byte count, which differs from the character count
                    // for non-ASCII text; one CJK character takes three bytes.
                    ctx.Response.ContentLength64 = bytes.Length;
                    ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    ctx.Response.Close();
                }
            }) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            listener.Stop();
            listener.Close();
        }
    }
}
