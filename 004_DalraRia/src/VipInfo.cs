/*
 * Maps expiry date, amount and expired flag from JSON; the flag stays a string.
 */
using Newtonsoft.Json;

namespace DalraRia
{
    public class VipInfo
    {
        [JsonProperty("expireDate")]
        public string ExpireTime { get; set; }
        [JsonProperty("amount")]
        public int Num { get; set; }
        [JsonProperty("isOverdue")]
        public string IsExpired { get; set; }
    }
}
