/*
 * Sends HTTP/1.1 requests over a raw TcpClient and returns the reply body as a string, or a
 * JavaScriptObject for the JSON variants. For https the socket stream is wrapped in a BouncyCastle
 * TLS stream. Every public verb ends in SendRequest. SendRequest merges the default headers, has
 * BuildRequest write the request head, sends the head and then any body bytes, and hands the
 * stream to DrainStream. DrainStream reads until the server closes the connection and then parses
 * the status, headers and body. The only state is the static mimes table; each call opens and
 * closes its own socket.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using Org.BouncyCastle.Crypto.Tls;
using System.Security.Cryptography.X509Certificates;
using Newtonsoft.Json;
using TlsClientAdapters;
using TlsAuthAdapters;

namespace SOLMEREN.Tools
{
    public class HttpTcpClient : IHttp
    {
        /// <summary>
        /// Maps the file extensions .jpg and .png to image content types.
        /// </summary>
        static Dictionary<string, string> mimes = new Dictionary<string, string>()
        {
            {".jpg", "image/jpg"},
            {".png", "image/png"}
        };
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string Get(string url, Dictionary<string, string> heads = null)
        {
            // A null body means BuildRequest adds no Content-Length header.
            return SendRequest("GET", url, null, heads);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string Delete(string url, Dictionary<string, string> heads = null)
        {
            return SendRequest("DELETE", url, null, heads);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public JavaScriptObject DeleteJSON(string url, Dictionary<string, string> heads = null)
        {
            // The as cast yields null when the reply parses to something other than a JSON object,
            // such as an array.
            return JavaScriptConvert.DeserializeObject(Delete(url, heads)) as JavaScriptObject;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Dictionary<string, string> DefaultHeaders(Dictionary<string, string> heads)
        {
            // The caller's entries win; each request is sent on its own connection.
            var all = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
            {
                {"Accept", "*/*"},
                {"Accept-Encoding", "gzip"},
                {"Connection", "close"}
            };
            // With null heads only the defaults are sent. The case-insensitive comparer lets a
            // caller key such as "accept" replace "Accept" rather than add a second header.
            if (heads != null)
            {
                foreach (var head in heads)
                    all[head.Key] = head.Value;
            }
            return all;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ParseHost(string url, ref string hostname, ref int port)
        {
            Uri uri = new Uri(url);
            hostname = uri.Host;
            // Uri fills in the scheme's default port when the URL gives none: 443 for https and 80
            // for http.
            port = uri.Port;
        }
        /// <summary>
        /// Sends one request on a new socket, over TLS (MyTlsClient, which checks the server's
        /// chain and host name) for https, and returns the reply body.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string SendRequest(string verb, string url, byte[] data, Dictionary<string, string> heads)
        {
            string hostname = null;
            int port = 0;
            ParseHost(url, ref hostname, ref port);
            Uri uri = new Uri(url);
            // This must come before BuildRequest, which writes Host and Content-Length into this
            // same dictionary.
            heads = DefaultHeaders(heads);
            byte[] request = Encoding.UTF8.GetBytes(BuildRequest(verb, url, data, ref heads, uri).ToString());
            using (TcpClient client = new TcpClient(hostname, port))
            {
                // Reads or writes that stall for more than 10 seconds throw.
                client.ReceiveTimeout = client.SendTimeout = 10000;
                Stream stream = client.GetStream();
                TlsClientProtocol tls = null;
                if (uri.Scheme == Uri.UriSchemeHttps)
                {
                    tls = new TlsClientProtocol(stream, new Org.BouncyCastle.Security.SecureRandom());
                    tls.Connect(new MyTlsClient(hostname));
                    // From here on, writes and reads go through the TLS layer instead of the raw
                    // socket.
                    stream = tls.Stream;
                }
                try
                {
                    stream.Write(request, 0, request.Length);
                    if (data != null)
                        WriteStream(data, stream);
                    stream.Flush();
                    // DrainStream reads until the server closes the connection. If a caller header
                    // replaces "Connection: close", the read can wait until the timeout.
                    return DrainStream(stream);
                }
                finally
                {
                    // Closing TLS comes before the using block disposes the TcpClient underneath
                    // it.
                    if (tls != null)
                        tls.Close();
                }
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void Copy(Stream source, Stream destination)
        {
            source.CopyTo(destination);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Stream ResponseStream(Stream source, bool compressed)
        {
            // The gzip stream reads from the de-chunked body buffer, not from the network.
            return compressed ? new System.IO.Compression.GZipStream(source, System.IO.Compression.CompressionMode.Decompress) : source;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private StringBuilder BuildRequest(string verb, string url, byte[] data, ref Dictionary<string, string> heads, Uri uri)
        {
            heads["Host"] = uri.IsDefaultPort ? uri.Host : uri.Host + ":" + uri.Port;
            if (data != null)
                heads["Content-Length"] = data.Length.ToString();
            StringBuilder request = new StringBuilder();
            request.Append(verb).Append(' ').Append(uri.PathAndQuery).Append(" HTTP/1.1\r\n");
            foreach (var head in heads)
                request.Append(head.Key).Append(": ").Append(head.Value).Append("\r\n");
            return request.Append("\r\n");
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void WriteStream(byte[] data, Stream destination)
        {
            destination.Write(data, 0, data.Length);
        }
        /// <summary>
        /// Reads the reply to the end of the connection: status line, headers, then the body,
        /// de-chunked and unzipped as the headers say. A status of 400 or more throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string DrainStream(Stream stream)
        {
            // The whole reply is buffered in memory before any parsing starts.
            MemoryStream all = new MemoryStream();
            try
            {
                Copy(stream, all);
            }
            catch (TlsNoCloseNotifyException)
            {
                // The server closed the connection without a close_notify; what came is kept.
            }
            byte[] bytes = all.ToArray();
            int end = 0;
            // This scans for the blank line (CRLFCRLF) that ends the headers. When no blank line
            // is found, end stops at length minus 3.
            while (end + 3 < bytes.Length && !(bytes[end] == '\r' && bytes[end + 1] == '\n' && bytes[end + 2] == '\r' && bytes[end + 3] == '\n'))
                end++;
            // lines[0] is the status line, and header lines start at index 1.
            string[] lines = Encoding.ASCII.GetString(bytes, 0, end).Split(new[] { "\r\n" }, StringSplitOptions.None);
            var replyHeads = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            for (int i = 1; i < lines.Length; i++)
            {
                int colon = lines[i].IndexOf(':');
                // Lines without a name before the colon are skipped. When a header repeats, the
                // last value wins.
                if (colon > 0)
                    replyHeads[lines[i].Substring(0, colon).Trim()] = lines[i].Substring(colon + 1).Trim();
            }
            MemoryStream body = new MemoryStream();
            // Min keeps the body start inside the buffer when the reply has no body.
            int at = Math.Min(end + 4, bytes.Length);
            // Each chunk is a hex size with optional ";ext", then CRLF, the data and CRLF; a size
            // of 0 ends the body. For example "1a\r\n" announces 26 bytes.
            if (replyHeads.TryGetValue("Transfer-Encoding", out var encoding) && encoding.Contains("chunked"))
            {
                while (true)
                {
                    int lineEnd = at;
                    while (bytes[lineEnd] != '\r')
                        lineEnd++;
                    int size = Convert.ToInt32(Encoding.ASCII.GetString(bytes, at, lineEnd - at).Split(';')[0].Trim(), 16);
                    if (size == 0)
                        break;
                    body.Write(bytes, lineEnd + 2, size);
                    // This skips the chunk data and its trailing CRLF to reach the next size line.
                    at = lineEnd + 2 + size + 2;
                }
            }
            else
            {
                // Without Content-Length, every byte after the headers is taken as the body.
                int length = replyHeads.TryGetValue("Content-Length", out var len) ? int.Parse(len) : bytes.Length - at;
                body.Write(bytes, at, length);
            }
            body.Position = 0;
            // Decompression is applied after de-chunking, so a gzip body sent in chunks is
            // reassembled first.
            bool compressed = replyHeads.TryGetValue("Content-Encoding", out var zip) && zip.Contains("gzip");
            string text;
            using (StreamReader reader = new StreamReader(ResponseStream(body, compressed), Encoding.UTF8))
                text = reader.ReadToEnd();
            // "HTTP/1.1 404 Not Found" splits so that status[1] is "404", which throws a
            // WebException carrying the status line and the decoded body.
            string[] status = lines[0].Split(' ');
            if (status.Length < 2 || int.Parse(status[1]) >= 400)
                throw new System.Net.WebException(lines[0] + "\r\n" + text);
            return text;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public JavaScriptObject GetJSON(string url, Dictionary<string, string> heads = null)
        {
            return JavaScriptConvert.DeserializeObject(Get(url, heads)) as JavaScriptObject;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string Post(string url, string data, Dictionary<string, string> heads = null)
        {
            // Content-Length counts UTF-8 bytes, not characters; "é" counts as 2.
            return Post(url, Encoding.UTF8.GetBytes(data), heads);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public JavaScriptObject PostJSON(string url, string data, Dictionary<string, string> heads = null)
        {
            // The caller's dictionary is copied, so it is left unchanged. Any Content-Type the
            // caller gave is replaced.
            heads = new Dictionary<string, string>(heads ?? new Dictionary<string, string>()) { ["Content-Type"] = "application/json;charset=UTF-8" };
            // Unlike GetJSON's as cast, this direct cast throws InvalidCastException when the
            // reply is not a JSON object.
            return (JavaScriptObject)JavaScriptConvert.DeserializeObject(Post(url, data, heads));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public JavaScriptObject PutJSON(string url, string data, Dictionary<string, string> heads = null)
        {
            // Like PostJSON, this copies the caller's headers, forces the JSON Content-Type and
            // sends the body as UTF-8 bytes.
            heads = new Dictionary<string, string>(heads ?? new Dictionary<string, string>()) { ["Content-Type"] = "application/json;charset=UTF-8" };
            return (JavaScriptObject)JavaScriptConvert.DeserializeObject(Put(url, Encoding.UTF8.GetBytes(data), heads));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string Put(string url, byte[] data, Dictionary<string, string> heads = null)
        {
            return SendRequest("PUT", url, data, heads);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string Post(string url, byte[] data, Dictionary<string, string> heads = null)
        {
            return SendRequest("POST", url, data, heads);
        }
    }
}
