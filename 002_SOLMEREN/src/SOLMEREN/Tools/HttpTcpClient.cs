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
    /// <summary>
    /// Implements IHttp over a raw socket. Each verb has a plain string form, and most also have a
    /// JSON form that returns a Newtonsoft JavaScriptObject.
    /// </summary>
    public class HttpTcpClient : IHttp
    {
        /// <summary>
        /// The default comparer is case-sensitive, so ".JPG" does not match ".jpg". Only these two
        /// extensions are listed.
        /// </summary>
        static Dictionary<string, string> mimes = new Dictionary<string, string>()
        {
            {".jpg", "image/jpg"},
            {".png", "image/png"}
        };
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string Get(string url, Dictionary<string, string> heads = null)
        {
            return null;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string Delete(string url, Dictionary<string, string> heads = null)
        {
            return null;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public JavaScriptObject DeleteJSON(string url, Dictionary<string, string> heads = null)
        {
            return null;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Dictionary<string, string> DefaultHeaders(Dictionary<string, string> heads)
        {
            return null;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Process_a(string url, ref string hostname, ref int port)
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string Process_b(string verb, string url, byte[] data, Dictionary<string, string> heads)
        {
            return null;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void Copy(object source, object destination)
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Stream responseStream(object source, bool compressed)
        {
            return null;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private StringBuilder BuildRequest(string verb, string url, byte[] data, ref Dictionary<string, string> heads, Uri uri)
        {
            return null;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void WriteStream(object source, object destination)
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string DrainStream(Stream stream)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public JavaScriptObject GetJSON(string url, Dictionary<string, string> heads = null)
        {
            return null;
        }

        /// <summary>
        /// Post has a string body overload and a byte[] body overload. A bare null body is
        /// ambiguous between them and will not compile without a cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string Post(string url, string data, Dictionary<string, string> heads = null)
        {
            return null;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public JavaScriptObject PostJSON(string url, string data, Dictionary<string, string> heads = null)
        {
            return null;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public JavaScriptObject PutJSON(string url, string data, Dictionary<string, string> heads = null)
        {
            return null;
        }
        /// <summary>
        /// Put takes only raw bytes. The string form is PutJSON.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string Put(string url, byte[] data, Dictionary<string, string> heads = null)
        {
            return null;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string Post(string url, byte[] data, Dictionary<string, string> heads = null)
        {
            return null;
        }
    }
}
