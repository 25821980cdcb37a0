using Newtonsoft.Json;

namespace DalraRia.Miroto.RequestYwbw
{
    /// <summary>
    /// 纳税人基础信息查询
    /// </summary>
    [PackServiceidActionConfigItem("FW_DZSWJ_NSRXXCX", "queryNsrxxService")]
    public class PUBLIC_NSRSJXXCX
    {
        /// <summary>
        /// 纳税人识别号
        /// </summary>
        public string NSRSBH { get; set; }

        /// <summary>
        /// 信息登记序号
        /// signType=01时，必须按实际传值
        /// signType=02时，无论传值什么，sql中对此参数初始化为"-1"
        /// </summary>
        public string DJXH { get; set; }
        /// <summary>
        /// 个体工商户类型标志
        /// 81：个体工商户
        /// 82：外出人员
        /// </summary>
        public string GDSLXBZ { get; set; }
        /// <summary>
        /// 纳税人状态标志
        /// 00：正常
        /// 02：悬挂
        /// 03：非正常户
        /// 04：已注销
        /// </summary>
        public string NSRZTBZ { get; set; }
        /// <summary>
        /// 税款所属期起
        /// </summary>
        public string SSSQQ { get; set; }
        /// <summary>
        /// 税款所属期止
        /// </summary>
        public string SSSQZ{ get; set; }
    }
}
