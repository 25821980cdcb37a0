using Newtonsoft.Json;

namespace DalraRia.Miroto.RequestYwbw
{
    /// <summary>
    /// 申报作废
    /// </summary>
    [PackServiceidActionConfigItem("FW_DZSWJ_SBZF", "sbZfService")]
    public class PUBLIC_SBZF
    {
        /// <summary>
        /// 原征收品目代码，为科目树的节点葛顿码,结点ID
        /// </summary>
        public string YZPZXH { get; set; }

        /// <summary>
        /// 是否反馈发票
        /// </summary>
        public string ZFLAG { get; set; }
    }
}
