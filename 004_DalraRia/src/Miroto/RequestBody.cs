/*
 * Request body whose JSON uses the wire names below; the payload YwbwObj is skipped and sent only
 * as compressed text in Ywbw.
 */
using Newtonsoft.Json;
using System;

namespace DalraRia.Miroto
{
    public class RequestBody<T>
    {
        [JsonProperty("action")]
        public string Action { get; set; }
        [JsonProperty("sign")]
        public string Sign { get; set; }
        [JsonProperty("login_user")]
        public string Name { get; set; }
        [JsonProperty("login_pwd")]
        public string PWD { get; set; }
        [JsonProperty("ywbw")]
        public string Ywbw { get; set; }
        [JsonIgnore]
        public T YwbwObj { get; set; }
        /// <summary>
        /// Ywbw is YwbwObj's JSON, compressed (ZipUtil).
        /// </summary>
        public void GenerateYwbw()
        {
            // Call this before serializing the body, or ywbw goes out stale or null;
            // RequestPack.GenerateYwbw calls it first.
            Ywbw = ZipUtil.zipEncode(JsonConvert.SerializeObject(YwbwObj), true);
        }
    }
}
