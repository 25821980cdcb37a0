using Newtonsoft.Json;

namespace DalraRia.Miroto.RequestYwbw
{
    /// <summary>
    /// 企业所得税A表-表单初始化
    /// </summary>
    [PackServiceidActionConfigItem("FW_DZSWJ_QYSDSYJD_A_CSH", "sb10412InitService")]
    public class QYSDS_A_INIT:Sb_INIT
    {
    }
}
