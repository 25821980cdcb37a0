using Newtonsoft.Json;

namespace DalraRia.Miroto.RequestYwbw
{
    /// <summary>
    /// 表单提交
    /// </summary>
    public class Sb_Submit
    {
        /// <summary>
        /// Serialized under the lowercase key "params", so renaming the property does not change
        /// the wire name.
        /// </summary>
        [JsonProperty("params")]
        public Sb_Submit_Pars Pars { get; set; }
        /// <summary>
        /// Typed as object, so any form body can be sent; Json.NET writes it with its runtime shape
        /// under "datas".
        /// </summary>
        [JsonProperty("datas")]
        public object Datas { get; set; }
    }

    /// <summary>
    /// 提交请求的Params属性
    /// </summary>
    public class Sb_Submit_Pars
    {
        /// <summary>
        /// 纳税人识别号
        /// </summary>
        public string nsrsbh { get; set; }

        /// <summary>
        /// The property name is only for the general VAT form; on the wire it is always "sfyczb",
        /// for every submit type.
        /// </summary>
        [JsonProperty("sfyczb")]
        public string zzs_ybnsr_sfyczb { get; set; }

        /// <summary>
        /// The lsh.
        /// </summary>
        public string lsh { get; set; }

        /// <summary>
        /// The skssqz.
        /// </summary>
        public string skssqz { get; set; }

        /// <summary>
        /// The skssqq.
        /// </summary>
        public string skssqq { get; set; }

        /// <summary>
        /// The sbzlid.
        /// </summary>
        public string sbzlid { get; set; }
    }
}
