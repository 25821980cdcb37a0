/*
 * Declares the HTTP verbs as one contract that returns the response in three forms: text, a
 * Newtonsoft JavaScriptObject from the JSON variants, or text again after sending a byte body.
 * Each method takes an optional header dictionary, which defaults to null.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace SOLMEREN.Tools
{
    /// <summary>
    /// The verb API shared by HttpSystemWebRequest and HttpTcpClient.
    /// </summary>
    public interface IHttp
    {
        string Get(string url, Dictionary<string, string> heads = null);
        string Delete(string url, Dictionary<string, string> heads = null);
        JavaScriptObject DeleteJSON(string url, Dictionary<string, string> heads = null);
        JavaScriptObject GetJSON(string url, Dictionary<string, string> heads = null);
        string Post(string url, string data, Dictionary<string, string> heads = null);
        /// <summary>
        /// A raw byte body, for payloads that are not text.
        /// </summary>
        string Post(string url, byte[] data, Dictionary<string, string> heads = null);
        JavaScriptObject PostJSON(string url, string data, Dictionary<string, string> heads = null);
        JavaScriptObject PutJSON(string url, string data, Dictionary<string, string> heads = null);
        string Put(string url, byte[] data, Dictionary<string, string> heads = null);
    }
}
