/*
 * Sends HTTP requests through HttpWebRequest and returns reply bodies as UTF-8 text, taking its
 * input either from the properties that Send reads or as arguments to per-verb methods (URL, body
 * and headers). Every path builds its request in CreateRequest, which fixes the timeout,
 * connection options and certificate check and copies the header dictionary onto the request.
 * Methods that send a body then set ContentLength and write the bytes before reading the response.
 * The JSON variants parse the reply text with JavaScriptConvert into a JavaScriptObject, and
 * PostJSON and PutJSON set the JSON content type first.
 */
using SOLMEREN.Tools;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace SOLMEREN.Tools
{
    public class HttpSystemWebRequest : IHttp
    {
        public string Url { get; set; }

        public string Method { get; set; } = "GET";

        public string ContentType { get; set; }

        /// <summary>
        /// Body text of Send; it is not sent with GET.
        /// </summary>
        public string PostData { get; set; }

        /// <summary>
        /// Whether Send adds Headers to the request.
        /// </summary>
        public bool SendHeaders { get; set; } = true;

        public Dictionary<string, string> Headers { get; set; } = new Dictionary<string, string>();

        /// <summary>
        /// Sends Method to Url with the properties above and returns the reply body. As with the
        /// verb API, an error status throws WebException.
        /// </summary>
        public string Send()
        {
            // When SendHeaders is false no dictionary is passed, so Headers is ignored entirely.
            HttpWebRequest httpWebRequest = this.CreateRequest(this.Url, this.Method, this.SendHeaders ? this.Headers : null);
            // Applied after CreateRequest copied the headers, so it overrides a Content-Type entry
            // in Headers. For example, a Headers entry of text/plain with ContentType
            // application/json sends application/json.
            if (this.ContentType != null)
            {
                httpWebRequest.ContentType = this.ContentType;
            }
            // An exact, case-sensitive match on "GET" is the only Method that skips the body. For
            // any other Method a non-null PostData is written, and an empty string sends
            // ContentLength 0.
            if (this.PostData != null && this.Method != "GET")
            {
                byte[] bytes = Encoding.UTF8.GetBytes(this.PostData);
                // Counts UTF-8 bytes, not characters: "é" is one character but two bytes. It is
                // set before GetRequestStream because CreateRequest turns write buffering off.
                httpWebRequest.ContentLength = bytes.Length;
                using (Stream requestStream = httpWebRequest.GetRequestStream())
                {
                    requestStream.Write(bytes, 0, bytes.Length);
                }
            }
            using (WebResponse response = httpWebRequest.GetResponse())
            using (StreamReader streamReader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                return streamReader.ReadToEnd();
            }
        }

        public string Get(string url, Dictionary<string, string> heads = null)
        {
            string text;
            using (HttpWebResponse httpWebResponse = (HttpWebResponse)this.CreateRequest(url, "GET", heads).GetResponse())
            {
                text = new StreamReader(httpWebResponse.GetResponseStream(), Encoding.UTF8).ReadToEnd();
            }
            return text;
        }

        public string Delete(string url, Dictionary<string, string> heads = null)
        {
            string text;
            using (HttpWebResponse httpWebResponse = (HttpWebResponse)this.CreateRequest(url, "DELETE", heads).GetResponse())
            {
                text = new StreamReader(httpWebResponse.GetResponseStream(), Encoding.UTF8).ReadToEnd();
            }
            return text;
        }

        public JavaScriptObject DeleteJSON(string url, Dictionary<string, string> heads = null)
        {
            // The as cast yields null when the body parses to something other than a JSON object,
            // such as an array, and GetJSON behaves the same. PostJSON and PutJSON cast directly
            // and throw InvalidCastException instead.
            return JavaScriptConvert.DeserializeObject(this.Delete(url, heads)) as JavaScriptObject;
        }

        public JavaScriptObject GetJSON(string url, Dictionary<string, string> heads = null)
        {
            return JavaScriptConvert.DeserializeObject(this.Get(url, heads)) as JavaScriptObject;
        }

        public HttpWebRequest CreateRequest(string url, string Method, Dictionary<string, string> heads = null)
        {
            Uri uri = new Uri(url);
            HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(uri);
            httpWebRequest.Method = Method;
            // Sends bodies without waiting for a 100 Continue reply. These two settings change the
            // ServicePoint shared by requests to the same host, not only this request.
            httpWebRequest.ServicePoint.Expect100Continue = false;
            httpWebRequest.ServicePoint.UseNagleAlgorithm = false;
            // Streams the body without buffering, which is why every method that writes a body
            // sets ContentLength before GetRequestStream.
            httpWebRequest.AllowWriteStreamBuffering = false;
            httpWebRequest.AllowAutoRedirect = true;
            // After 10 seconds a pending call throws WebException with status Timeout.
            httpWebRequest.Timeout = 10000;
            httpWebRequest.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(this.ValidateServerCertificate);
            if (heads != null)
            {
                foreach (KeyValuePair<string, string> current in heads)
                {
                    // HttpWebRequest does not accept Content-Type and Content-Length through
                    // Headers.Add, so they are mapped to the properties, with the key compared
                    // case-insensitively. A non-numeric Content-Length makes long.Parse throw
                    // FormatException, and other restricted names such as Accept make Headers.Add
                    // throw ArgumentException.
                    if (current.Key.ToLower() == "content-type")
                    {
                        httpWebRequest.ContentType = current.Value;
                    }
                    else
                    {
                        if (current.Key.ToLower() == "content-length")
                        {
                            httpWebRequest.ContentLength = long.Parse(current.Value);
                        }
                        else
                        {
                            httpWebRequest.Headers.Add(current.Key, current.Value);
                        }
                    }
                }
            }
            return httpWebRequest;
        }

        public string Post(string url, string data, Dictionary<string, string> heads = null)
        {
            HttpWebRequest httpWebRequest = this.CreateRequest(url, "POST", heads);
            byte[] bytes = Encoding.UTF8.GetBytes(data);
            httpWebRequest.ContentLength = bytes.Length;
            using (Stream requestStream = httpWebRequest.GetRequestStream())
                requestStream.Write(bytes, 0, bytes.Length);
            string text;
            using (WebResponse response = httpWebRequest.GetResponse())
            {
                Stream responseStream = response.GetResponseStream();
                using (StreamReader streamReader = new StreamReader(responseStream, Encoding.UTF8))
                {
                    text = streamReader.ReadToEnd();
                }
            }
            return text;
        }

        public JavaScriptObject PostJSON(string url, string data, Dictionary<string, string> heads = null)
        {
            if (heads == null)
            {
                heads = new Dictionary<string, string>();
            }
            // Writes into the caller's dictionary when one is passed, replacing any value under
            // this exact key. A differently cased key such as "content-type" also stays, and
            // CreateRequest sets ContentType from each.
            heads["Content-Type"] = "application/json;charset=UTF-8";

            string responseContent = this.Post(url, data, heads);
            return (JavaScriptObject)JavaScriptConvert.DeserializeObject(responseContent);
        }

        public JavaScriptObject PutJSON(string url, string data, Dictionary<string, string> heads = null)
        {
            if (heads == null)
            {
                heads = new Dictionary<string, string>();
            }
            heads["Content-Type"] = "application/json;charset=UTF-8";

            // Encodes the body as UTF-8 here because Put takes bytes, whose count becomes
            // ContentLength.
            string responseContent = this.Put(url, Encoding.UTF8.GetBytes(data), heads);
            return (JavaScriptObject)JavaScriptConvert.DeserializeObject(responseContent);
        }

        public string Put(string url, byte[] data, Dictionary<string, string> heads = null)
        {
            HttpWebRequest httpWebRequest = this.CreateRequest(url, "PUT", heads);
            // A null data throws NullReferenceException here, before anything is sent.
            httpWebRequest.ContentLength = data.Length;
            using (Stream requestStream = httpWebRequest.GetRequestStream())
                requestStream.Write(data, 0, data.Length);
            string text;
            using (WebResponse response = httpWebRequest.GetResponse())
            {
                Stream responseStream = response.GetResponseStream();
                StreamReader streamReader = new StreamReader(responseStream, Encoding.UTF8);
                text = streamReader.ReadToEnd();
            }
            return text;
        }

        public string Post(string url, byte[] data, Dictionary<string, string> heads = null)
        {
            HttpWebRequest httpWebRequest = this.CreateRequest(url, "POST", heads);
            httpWebRequest.ContentLength = data.Length;
            using (Stream requestStream = httpWebRequest.GetRequestStream())
                requestStream.Write(data, 0, data.Length);
            string text;
            using (WebResponse response = httpWebRequest.GetResponse())
            {
                Stream responseStream = response.GetResponseStream();
                StreamReader streamReader = new StreamReader(responseStream, Encoding.UTF8);
                text = streamReader.ReadToEnd();
            }
            return text;
        }
        private bool ValidateServerCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            // A name mismatch, chain error or missing certificate rejects the connection, and the
            // pending call throws WebException.
            return sslPolicyErrors == SslPolicyErrors.None;
        }
    }
}
