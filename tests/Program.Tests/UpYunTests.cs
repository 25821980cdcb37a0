/*
 * Tests UpYunClient against UpYunServer.Server, which serves the folder root on a free loopback
 * port with the given bucket, operator and password. Each test gets its own server folder and
 * local folder, both deleted in Dispose after the server stops. The main test runs a full cycle: a
 * missing directory, create, upload of a small and a large file, listing, download, then deleting
 * the file and the directory. The other test checks that a wrong password is refused with 401.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Newtonsoft.Json;
using ReportHistoryQuery;
using Xunit;

namespace Program.Tests
{
    /// <summary>006's UpYunClient against the UpYun stand-in, in a folder the test makes.</summary>
    public class UpYunTests : IDisposable
    {
        private readonly string root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        private readonly string local = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        private readonly UpYunServer.Server server;

        public UpYunTests()
        {
            Directory.CreateDirectory(root);
            Directory.CreateDirectory(local);
            int port = LoopbackHttp.FreePort();
            server = new UpYunServer.Server(root, "bucket", "op", "secret", port);
        }

        public void Dispose()
        {
            server.Dispose();
            Directory.Delete(root, true);
            Directory.Delete(local, true);
        }

        private static JavaScriptArray Files(UPResponse reply) => (JavaScriptArray)reply.JSONData["files"];

        [Fact]
        public void UploadsListsDownloadsAndDeletes()
        {
            var client = new UpYunClient("bucket", "op", "secret", server.Url);
            var parts = new List<int>();
            // setNextId is called once for each upload, and the test expects 1 and then 2.
            client.setNextId = parts.Add;
            var ex = Assert.Throws<WebException>(() => client.DirList("/4KReport/u1"));
            Assert.Contains("404", ex.Message);

            client.CreateDir("/4KReport/u1/PC1");
            var small = Path.Combine(local, "small.zip");
            File.WriteAllBytes(small, new byte[] { 1, 2, 3 });
            client.UpLoadFile(small, "/4KReport/u1/PC1/1-913.zip");
            var big = Path.Combine(local, "big.zip");
            // Multiplying by 7 and wrapping at 256 gives non-uniform content, so the download
            // comparison would catch misplaced bytes.
            var bytes = Enumerable.Range(0, 2500 * 1024).Select(i => (byte)(i * 7)).ToArray();
            File.WriteAllBytes(big, bytes);
            client.UpLoadFile(big, "/4KReport/u1/PC1/2-914.zip");
            Assert.Equal(new[] { 1, 2 }, parts);

            var folder = (JavaScriptObject)Assert.Single(Files(client.DirList("/4KReport/u1")));
            Assert.Equal("PC1", folder["name"]);
            // The listing order is not assumed; entries are sorted by name before comparing.
            var files = Files(client.DirList("/4KReport/u1/PC1")).Cast<JavaScriptObject>().OrderBy(f => f["name"]).ToList();
            Assert.Equal(new object[] { "1-913.zip", "2-914.zip" }, files.Select(f => f["name"]));
            Assert.Equal((long)bytes.Length, files[1]["length"]);

            var download = new MemoryStream();
            client.DownFile("/4KReport/u1/PC1/2-914.zip", download, null);
            Assert.Equal(bytes, download.ToArray());

            client.DeleteFile("/4KReport/u1/PC1/1-913.zip");
            Assert.Single(Files(client.DirList("/4KReport/u1/PC1")));
            // PC1 still holds 2-914.zip, so DeleteDir on the parent is expected to remove the
            // directory with its contents, after which listing gives 404 again.
            client.DeleteDir("/4KReport/u1");
            Assert.Throws<WebException>(() => client.DirList("/4KReport/u1"));
        }

        [Fact]
        public void AWrongPasswordIsRefused()
        {
            var client = new UpYunClient("bucket", "op", "wrong", server.Url);
            var ex = Assert.Throws<WebException>(() => client.DirList("/"));
            // The WebException's Response is an HttpWebResponse, which carries the 401 status.
            Assert.Equal(HttpStatusCode.Unauthorized, ((HttpWebResponse)ex.Response).StatusCode);
        }
    }
}
