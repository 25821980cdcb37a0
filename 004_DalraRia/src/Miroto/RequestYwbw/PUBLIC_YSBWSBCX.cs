using Newtonsoft.Json;

namespace DalraRia.Miroto.RequestYwbw
{
    /// <summary>
    /// 一表未申报查询
    /// </summary>
    [PackServiceidActionConfigItem("FW_DZSWJ_SBQKCX", "queryYsbwsbService")]
    public class PUBLIC_YSBWSBCX
    {
        /// <summary>
        /// 纳税人识别号
        /// </summary>
        public string NSRSBH { get; set; }
        /// <summary>
        /// 所属月份
        /// </summary>
        public string YF { get; set; }
        /// <summary>
        /// 所属年份
        /// </summary>
        public string ND { get; set; }
    }
}
