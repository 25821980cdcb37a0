// Stand-in for the UpYun REST storage (a server that cannot be had here): an HttpListener on
// loopback that keeps the files of one bucket in a folder and serves what UpYunClient uses.
//   every request: Authorization "UpYun op:md5(METHOD&/bucket/path&Date&Content-Length&md5(password))", else 401
//   GET folder -> {"files":[{"name","type","length","last_modified"}]} in name order; GET file -> its bytes; missing -> 404
//   POST with folder:true -> makes the folder; PUT -> stores the file (folders made as needed)
//   PUT with X-Upyun-Multi-Stage initiate/upload/complete -> the upload in parts (X-Upyun-Next-Part-Id, -1 at the end)
//   DELETE -> removes the file or folder
// Run: UpYunServer.exe folder bucket operator password [port]  (default 8090), stop with Enter.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Newtonsoft.Json;

namespace UpYunServer
{
    public sealed class Server : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly string root, bucket, op, password;
        private readonly Dictionary<string, MemoryStream> uploads = new Dictionary<string, MemoryStream>();
        private readonly Dictionary<string, long> lengths = new Dictionary<string, long>();
        public readonly string Url;

        public Server(string root, string bucket, string op, string password, int port)
        {
            this.root = root;
            this.bucket = bucket;
            this.op = op;
            this.password = password;
            Url = $"http://127.0.0.1:{port}";
            listener.Prefixes.Add(Url + "/");
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private static string Md5(string text)
        {
            using (var md5 = MD5.Create())
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(text)).Select(b => b.ToString("x2")));
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); } catch { return; }
                try { Answer(ctx.Request, ctx.Response); }
                catch (Exception ex) { Reply(ctx.Response, 500, new { msg = ex.Message }); }
            }
        }

        private static void Reply(HttpListenerResponse response, int status, object json, byte[] bytes = null)
        {
            bytes = bytes ?? Encoding.UTF8.GetBytes(json == null ? "" : JsonConvert.SerializeObject(json));
            response.StatusCode = status;
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();
        }

        private void Answer(HttpListenerRequest request, HttpListenerResponse response)
        {
            string path = Uri.UnescapeDataString(request.Url.AbsolutePath);
            // The Date header only enters the signature here and its age is never checked, whereas
            // UpYun turns away a request whose Date lies too far from its own clock.
            string sign = Md5(string.Join("&", request.HttpMethod, path, request.Headers["Date"], Math.Max(0, request.ContentLength64), Md5(password)));
            if (request.Headers["Authorization"] != "UpYun " + op + ":" + sign || !path.StartsWith("/" + bucket + "/"))
            {
                Reply(response, 401, new { msg = "sign error", code = 40100005 });
                return;
            }
            string local = Path.Combine(root, path.Substring(bucket.Length + 2).Replace('/', Path.DirectorySeparatorChar));
            var body = new MemoryStream();
            request.InputStream.CopyTo(body);
            string stage = request.Headers["X-Upyun-Multi-Stage"];
            switch (request.HttpMethod)
            {
                case "GET":
                    if (Directory.Exists(local))
                        Reply(response, 200, new
                        {
                            files = new DirectoryInfo(local).GetFileSystemInfos().OrderBy(f => f.Name, StringComparer.Ordinal).Select(f => new
                            {
                                name = f.Name,
                                type = f is DirectoryInfo ? "folder" : "file",
                                length = f is FileInfo file ? file.Length : 0,
                                last_modified = new DateTimeOffset(f.LastWriteTimeUtc).ToUnixTimeSeconds(),
                            })
                        });
                    else if (File.Exists(local))
                        Reply(response, 200, null, File.ReadAllBytes(local));
                    else
                        Reply(response, 404, new { msg = "file or directory not found", code = 40400001 });
                    return;
                case "POST":
                    // Every POST makes the folder in this stub, whatever its headers; UpYun makes
                    // a folder from a POST only when the request carries the folder: true header.
                    Directory.CreateDirectory(local);
                    Reply(response, 200, null);
                    return;
                case "DELETE":
                    // A folder is removed here together with everything in it, whereas UpYun
                    // refuses to delete a folder that is not empty.
                    if (Directory.Exists(local))
                        Directory.Delete(local, true);
                    else if (File.Exists(local))
                        File.Delete(local);
                    else
                    {
                        Reply(response, 404, new { msg = "file or directory not found", code = 40400001 });
                        return;
                    }
                    Reply(response, 200, null);
                    return;
                case "PUT":
                    Directory.CreateDirectory(Path.GetDirectoryName(local));
                    if (stage == "initiate")
                    {
                        string uuid = Guid.NewGuid().ToString();
                        lock (uploads)
                        {
                            uploads[uuid] = new MemoryStream();
                            lengths[uuid] = long.Parse(request.Headers["X-Upyun-Multi-Length"]);
                        }
                        response.Headers["X-Upyun-Multi-Uuid"] = uuid;
                        response.Headers["X-Upyun-Next-Part-Id"] = "0";
                    }
                    else if (stage == "upload")
                    {
                        MemoryStream upload;
                        long total;
                        lock (uploads)
                        {
                            upload = uploads[request.Headers["X-Upyun-Multi-Uuid"]];
                            total = lengths[request.Headers["X-Upyun-Multi-Uuid"]];
                        }
                        body.WriteTo(upload);
                        bool done = upload.Length >= total;
                        response.Headers["X-Upyun-Next-Part-Id"] = done ? "-1" : (int.Parse(request.Headers["X-Upyun-Part-Id"]) + 1).ToString();
                    }
                    else if (stage == "complete")
                    {
                        lock (uploads)
                        {
                            File.WriteAllBytes(local, uploads[request.Headers["X-Upyun-Multi-Uuid"]].ToArray());
                            uploads.Remove(request.Headers["X-Upyun-Multi-Uuid"]);
                        }
                    }
                    else
                        File.WriteAllBytes(local, body.ToArray());
                    Reply(response, 200, null);
                    return;
            }
            Reply(response, 405, new { msg = "method not allowed" });
        }

        public void Dispose()
        {
            listener.Stop();
            listener.Close();
        }

        public static void Main(string[] args)
        {
            using (var server = new Server(args[0], args[1], args[2], args[3], args.Length > 4 ? int.Parse(args[4]) : 8090))
            {
                Console.WriteLine("UpYun stand-in at " + server.Url + " (Enter stops it)");
                Console.ReadLine();
            }
        }
    }
}
