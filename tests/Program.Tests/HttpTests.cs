/*
 * Exercises HttpSystemWebRequest against LoopbackHttp. Its handler, Echo, sends back the method,
 * body, content type and token header as JSON, or returns 404 for /missing. VerbApi uses the
 * per-verb helper methods. PropertyApi sets up the request through properties and calls Send, then
 * turns SendHeaders off and sends again with the same object.
 */
using System.Collections.Generic;
using System.Net;
using Newtonsoft.Json;
using SOLMEREN.Tools;
using Xunit;

namespace Program.Tests
{
    public class HttpSystemWebRequestTests
    {
        /// <summary>
        /// Returns a status and text pair that LoopbackHttp writes out as it is. Headers["token"]
        /// is null when the header was not sent, which PropertyApi relies on.
        /// </summary>
        private static (int, string) Echo(HttpListenerRequest request, string body)
        {
            if (request.Url.AbsolutePath == "/missing")
                return (404, "{\"success\":false}");
            return (200, JavaScriptConvert.SerializeObject(new Dictionary<string, object>
            {
                { "method", request.HttpMethod }, { "body", body },
                { "type", request.ContentType }, { "token", request.Headers["token"] },
            }));
        }

        [Fact]
        public void VerbApi()
        {
            using (var server = new LoopbackHttp(Echo))
            {
                var http = new HttpSystemWebRequest();
                var got = http.GetJSON(server.Url + "a", new Dictionary<string, string> { { "token", "t1" } });
                Assert.Equal("GET", got["method"]);
                Assert.Equal("t1", got["token"]);
                var posted = http.PostJSON(server.Url + "a", "{\"x\":1}");
                Assert.Equal("{\"x\":1}", posted["body"]);
                // The test expects PostJSON to send exactly this content type, including the
                // charset.
                Assert.Equal("application/json;charset=UTF-8", posted["type"]);
                Assert.Equal("PUT", http.PutJSON(server.Url + "a", "1")["method"]);
                Assert.Equal("DELETE", http.DeleteJSON(server.Url + "a")["method"]);
                // The 404 reply must surface as a WebException rather than as parsed JSON.
                Assert.Throws<WebException>(() => http.Get(server.Url + "missing"));
            }
        }

        [Fact]
        public void PropertyApi()
        {
            using (var server = new LoopbackHttp(Echo))
            {
                var http = new HttpSystemWebRequest { Url = server.Url + "b", Method = "POST", ContentType = "application/json", PostData = "{}" };
                http.Headers["token"] = "t2";
                var reply = (JavaScriptObject)JavaScriptConvert.DeserializeObject(http.Send());
                Assert.Equal("POST", reply["method"]);
                Assert.Equal("{}", reply["body"]);
                Assert.Equal("t2", reply["token"]);

                // With SendHeaders off, the token set earlier is expected to be left out. The GET
                // is expected to carry an empty body even though PostData is still set.
                http.SendHeaders = false;
                http.Method = "GET";
                reply = (JavaScriptObject)JavaScriptConvert.DeserializeObject(http.Send());
                Assert.Equal("", reply["body"]);
                Assert.Null(reply["token"]);
            }
        }
    }
}
