using Newtonsoft.Json;

namespace DalraRia.Miroto.RequestYwbw
{
    /// <summary>
    /// 申报情况查询
    /// </summary>
    [PackServiceidActionConfigItem("FW_DZSWJ_DYBBSBQKCX", "querySbqk")]
    public class PUBLIC_SBQKCX
    {
        /// <summary>
        /// 纳税人识别号
        /// </summary>
        public string nsrsbh { get; set; }
        /// <summary>
        /// 所属税期起
        /// </summary>
        public string skssqq { get; set; }
        /// <summary>
        /// 所属税期止
        /// </summary>
        public string skssqz { get; set; }
        /// <summary>
        /// 申报种类ID
        /// </summary>
        public string sbzlid { get; set; }


        /// <summary>
        /// Excluded from JSON serialization by Newtonsoft.Json, so this value stays on the client
        /// and is never sent in the query body to the remote service.
        /// </summary>
        [JsonIgnore]
        public string lsh { get; set; }
    }
}
