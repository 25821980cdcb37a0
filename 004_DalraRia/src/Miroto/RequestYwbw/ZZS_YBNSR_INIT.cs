using Newtonsoft.Json;

namespace DalraRia.Miroto.RequestYwbw
{
    /// <summary>
    /// 增值税一般纳税人-表单初始化
    /// </summary>
    [PackServiceidActionConfigItem("FW_DZSWJ_ZZSYBNSR_CSH", "sb10101InitService")]
    public class ZZS_YBNSR_INIT:Sb_INIT
    {
    }
}
