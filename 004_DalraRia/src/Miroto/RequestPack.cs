using Newtonsoft.Json;
using System;

namespace DalraRia.Miroto
{
    /// <summary>
    /// 描述：接口请求包装类
    /// </summary>
    public class RequestPack<T>
    {
        /// <summary>
        /// A pack for the request type T: its service id and sign from T's attribute, the client id
        /// and action from Conf.MIROTO, and the taxpayer's login.
        /// </summary>
        public static RequestPack<T> CreatePack(string name, string pwd)
        {
            var config = (PackServiceidActionConfigItemAttribute)Attribute.GetCustomAttribute(typeof(T), typeof(PackServiceidActionConfigItemAttribute), false);
            return new RequestPack<T>
            {
                Serviceid = config.ServiceID,
                Clientid = Conf.MIROTO.ID,
                UUID = Guid.NewGuid().ToString("N"),
                RequestBody = new RequestBody<T> { Action = Conf.MIROTO.ACTION, Sign = config.Sign, Name = name, PWD = pwd }
            };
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
        /// <summary>
        /// Body is the request body's JSON, encrypted with Conf.MIROTO.KEY.
        /// </summary>
        public void GenerateYwbw()
        {
            RequestBody.GenerateYwbw();
            Body = EncryptDecrypt.encode(JsonConvert.SerializeObject(RequestBody), Conf.MIROTO.KEY);
        }
    }
}
