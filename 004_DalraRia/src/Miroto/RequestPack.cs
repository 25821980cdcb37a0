using Newtonsoft.Json;

namespace DalraRia.Miroto
{
    /// <summary>
    /// 描述：接口请求包装类
    /// </summary>
    public class RequestPack<T>
    {
        /// <summary>
        /// Both arguments are unused; the pack returned has every property null.
        /// </summary>
        public static RequestPack<T> CreatePack(string name, string pwd)
        {
            return new RequestPack<T>();
        }
        public string Body { get; set; }
        public string Serviceid { get; set; }
        public string Clientid { get; set; }
        public string Bwlx { get; set; }
        public string Asynserviceid { get; set; }
        /// <summary>
        /// Serialized under the JSON name "Dealid" rather than UUID.
        /// </summary>
        [JsonProperty("Dealid")]
        public string UUID { get; set; }
        public string Clientip { get; set; }
        /// <summary>
        /// Excluded from JSON; only the string Body is sent.
        /// </summary>
        [JsonIgnore]
        public RequestBody<T> RequestBody { get; set; }
        public void GenerateYwbw()
        {

        }
    }
}
