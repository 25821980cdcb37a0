using Newtonsoft.Json;

namespace DalraRia.Miroto.RequestYwbw
{
    /// <summary>
    /// 表单初始化
    /// </summary>
    public class Sb_INIT
    {
        /// <summary>
        /// 申报征期起
        /// </summary>
        public string skssqq { get; set; }

        /// <summary>
        /// Carries no summary; the form ID passed on to the service's init action.
        /// </summary>
        public string sbzlid { get; set; }

        /// <summary>
        /// 纳税人识别号
        /// </summary>
        public string nsrsbh { get; set; }

        /// <summary>
        /// 应征凭证字轨类型
        /// </summary>
        public string yzpzzlDm { get; set; }

        /// <summary>
        /// 申报征期止
        /// </summary>
        public string skssqz { get; set; }

        /// <summary>
        /// 申报请求唯一标识
        /// </summary>
        public string sbuuid { get; set; }
    }
}
