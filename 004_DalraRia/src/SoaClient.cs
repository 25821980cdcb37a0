/*
 * Sends JSON requests to the SOA gateway through one shared HttpSystemWebRequest owned by a lazily
 * created singleton, and turns each reply into a JavaScriptObject, or raw text for GetJson. Each
 * verb method writes its verb, resolved URL and header switch onto that shared request, plus
 * content type and serialized body where it sends one, then calls Send. Settings therefore stay on
 * the object until a later call overwrites them. Error replies caught as WebException are read
 * back and, when they report success as false, rethrown as a plain Exception carrying the gateway
 * message.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using SOLMEREN.Tools;
using System.Text.RegularExpressions;
using System.Windows.Controls;

namespace DalraRia
{
    /// <summary>
    /// SOA客户端
    /// </summary>
    public class SoaClient
    {
        /// <summary>
        /// Sent with every request whose sendHeaders is true.
        /// </summary>
        private Dictionary<string, string> Heads = new Dictionary<string, string>();

        private Dictionary<string, string> Cookies;

        /// <summary>
        /// The single request object that every method reconfigures and sends, so calls on this
        /// client share its state and are not independent.
        /// </summary>
        private SOLMEREN.Tools.HttpSystemWebRequest http = new SOLMEREN.Tools.HttpSystemWebRequest();

        private static SoaClient _instance;
        /// <summary>
        /// Private so that instances come only from the static Get; the header dictionary is
        /// attached to the request once, here.
        /// </summary>
        private SoaClient()
        {
            http.Headers = Heads;
        }

        /// <summary>
        /// A relative url such as "client/iit" is taken below the gateway address of the settings
        /// (Conf.SOA_HOST).
        /// </summary>
        private static string Resolve(string url)
        {
            // An absolute URL passes through unchanged, and a relative one is joined by System.Uri
            // rules. With a host ending in /api/, client/iit lands at /api/client/iit. With a host
            // ending in /api and no trailing slash, the last segment is replaced and it lands at
            // /client/iit. A url that begins with / replaces the whole path.
            return Uri.IsWellFormedUriString(url, UriKind.Absolute) ? url : new Uri(new Uri(Conf.SOA_HOST), url).ToString();
        }

        /// <summary>
        /// Adds the header or overwrites one of the same name; nothing here removes entries, so it
        /// stays for all later requests.
        /// </summary>
        public void SetHead(string name, string value)
        {
            Heads[name] = value;
        }

        /// <summary>
        /// 获取实例
        /// </summary>
        /// <returns></returns>
        public static SoaClient Get()
        {
            // The first call creates the client and every later call returns that same instance,
            // so headers set through SetHead are seen by all callers.
            if (_instance != null)
            {
                return _instance;
            }
            else
            {
                _instance = new SoaClient();
            }
            return _instance;
        }
        /// <summary>
        /// Unlike the other verbs, a successful reply is returned with no success check.
        /// </summary>
        public JavaScriptObject Get(string url, bool sendHeaders = true)
        {
            http.SendHeaders = sendHeaders;
            http.Method = "GET";
            http.Url = Resolve(url);
            try
            {
                var data = http.Send();
                var res = JsonConvert.DeserializeObject<JavaScriptObject>(data);
                return res;
            }
            catch (WebException ex)//RESTFUL请求引发的异常信息
            {
                //发生异常，需要把接收到的数据转换成Dictionary类型的，转换失败，说明这次请求有问题，需要把这个问题传入报告给测试
                Dictionary<string, object> resultData;

                using (StreamReader reader = new StreamReader(ex.Response.GetResponseStream()))
                {
                    try
                    {
                        string strReader = reader.ReadToEnd();

                        resultData = JsonConvert.DeserializeObject<Dictionary<string, object>>(strReader);

                        if (resultData["success"] != null)
                        {
                            // A JSON boolean false in the parsed dictionary turns into the string
                            // False, which is what this compares against; a string value "false"
                            // would not match.
                            if (resultData["success"].ToString() == "False")
                            {
                                if (resultData["message"].ToString() == null)
                                {
                                    throw new Exception("SOA网关没有返回任何提示信息");

                                }
                                else
                                {
                                    throw new Exception(resultData["message"].ToString());
                                }
                            }

                        }
                    }
                    catch (Exception tx)
                    {
                        // Any failure in the block, including the gateway message thrown above or
                        // a parse error on a non-JSON body, is rethrown as a new Exception
                        // carrying only the message, so the original type and stack trace are
                        // lost.
                        throw new Exception(tx.Message);
                    }
                }
            }
            // Reached when the error body parsed but did not carry success as False.
            return null;
        }
        /// <summary>
        /// Returns the reply text without parsing, and a WebException from Send is not caught here
        /// but reaches the caller.
        /// </summary>
        public string GetJson(string url, bool sendHeaders = true)
        {
            http.SendHeaders = sendHeaders;
            http.Method = "GET";
            http.Url = Resolve(url);
            var data = http.Send();
            return data;
        }

        /// <summary>
        /// An HTTP error status is not fatal by itself: the error body replaces the reply text and
        /// goes through the same success check as a normal reply.
        /// </summary>
        public JavaScriptObject Post(string url, object data, bool sendHeaders = true)
        {
            http.SendHeaders = sendHeaders;
            http.ContentType = "application/json";
            http.Method = "POST";
            http.Url = Resolve(url);
            http.PostData = JsonConvert.SerializeObject(data);
            var _data = "";
            try
            {
                _data = http.Send();
            }
            catch (WebException ex)
            {
                using (StreamReader reader = new StreamReader(ex.Response.GetResponseStream()))
                {
                    string strReader = reader.ReadToEnd();
                    _data = strReader;
                }
            }

            var res = JsonConvert.DeserializeObject<JavaScriptObject>(_data);
            // When deserializing yields null, the success check is skipped and null is returned.
            if (res != null)
            {
                // Equals(false) matches only a JSON boolean false, so a success of true, or of
                // "false" as a string, passes through to the caller.
                if (res["success"].Equals(false))
                {
                    throw new Exception(res["message"].ToString());
                }
            }
            return res;
        }
        /// <summary>
        /// Same flow as Post, with the PATCH verb.
        /// </summary>
        public JavaScriptObject Patch(string url, object data, bool sendHeaders = true)
        {
            http.SendHeaders = sendHeaders;
            http.ContentType = "application/json";
            http.Method = "PATCH";
            http.Url = Resolve(url);
            http.PostData = JsonConvert.SerializeObject(data);
            string _data;
            try
            {
                _data = http.Send();
            }
            catch (WebException ex)
            {
                using (StreamReader reader = new StreamReader(ex.Response.GetResponseStream()))
                {
                    string strReader = reader.ReadToEnd();
                    _data = strReader;
                }
            }

            var res = JsonConvert.DeserializeObject<JavaScriptObject>(_data);
            if (res != null)
            {
                if (res["success"].Equals(false))
                {
                    throw new Exception(res["message"].ToString());
                }
            }
            return res;
        }

        /// <summary>
        /// Sends no payload of its own, but does not clear the content type or PostData that an
        /// earlier Post, Patch or Put left on the shared request.
        /// </summary>
        public JavaScriptObject Delete(string url, bool sendHeaders = true)
        {
            http.SendHeaders = sendHeaders;
            http.Method = "DELETE";
            http.Url = Resolve(url);
            string _data;
            try
            {
                _data = http.Send();
            }
            catch (WebException ex)
            {
                using (StreamReader reader = new StreamReader(ex.Response.GetResponseStream()))
                {
                    string strReader = reader.ReadToEnd();
                    _data = strReader;
                }
            }

            var res = JsonConvert.DeserializeObject<JavaScriptObject>(_data);
            if (res != null)
            {
                if (res["success"].Equals(false))
                {
                    throw new Exception(res["message"].ToString());
                }
            }
            return res;
        }

        /// <summary>
        /// Same flow as Post, with the PUT verb.
        /// </summary>
        public JavaScriptObject Put(string url, object data, bool sendHeaders = true)
        {
            http.SendHeaders = sendHeaders;
            http.ContentType = "application/json";
            http.Method = "PUT";
            http.Url = Resolve(url);
            http.PostData = JsonConvert.SerializeObject(data);
            var _data = "";
            try
            {
                _data = http.Send();
            }
            catch (WebException ex)
            {
                using (StreamReader reader = new StreamReader(ex.Response.GetResponseStream()))
                {
                    string strReader = reader.ReadToEnd();
                    _data = strReader;
                }
            }

            var res = JsonConvert.DeserializeObject<JavaScriptObject>(_data);
            if (res != null)
            {
                if (res["success"].Equals(false))
                {
                    throw new Exception(res["message"].ToString());
                }
            }
            return res;
        }
    }
}
