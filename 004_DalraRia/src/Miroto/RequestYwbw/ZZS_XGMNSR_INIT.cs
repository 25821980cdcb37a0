using Newtonsoft.Json;

namespace DalraRia.Miroto.RequestYwbw
{
    /// <summary>
    /// 增值税小规模纳税人-表单初始化
    /// </summary>
    [PackServiceidActionConfigItem("FW_DZSWJ_ZZSXGM_CSH", "sb10102InitService")]
    public class ZZS_XGMNSR_INIT:Sb_INIT
    {
    }
}
