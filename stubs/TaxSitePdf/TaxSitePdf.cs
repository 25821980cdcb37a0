// Stand-in for the tax site's attachment download (a server not to be had here): an HttpListener
// on loopback that answers GET ...?attaid=<id> with <folder>/<id>.pdf, 404 when there is none, and
// keeps the headers (the browser's cookies) of the last request.
// Run: TaxSitePdf.exe folder [port]  (default 8091, matching TaxBrowser's PdfBaseAddress), stop with Enter.
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Threading;

namespace TaxSitePdf
{
    public sealed class Server : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly string folder;
        public readonly string Url;
        public NameValueCollection LastHeaders;

        public Server(string folder, int port)
        {
            this.folder = folder;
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
                LastHeaders = ctx.Request.Headers;
                string id = ctx.Request.QueryString["attaid"] ?? "";
                string file = Path.Combine(folder, Path.GetFileName(id) + ".pdf");
                byte[] bytes = id != "" && File.Exists(file) ? File.ReadAllBytes(file) : new byte[0];
                ctx.Response.StatusCode = bytes.Length > 0 ? 200 : 404;
                ctx.Response.ContentType = "application/pdf";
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
            using (var server = new Server(args[0], args.Length > 1 ? int.Parse(args[1]) : 8091))
            {
                Console.WriteLine("Tax site PDF stand-in at " + server.Url + " (Enter stops it)");
                Console.ReadLine();
            }
        }
    }
}
