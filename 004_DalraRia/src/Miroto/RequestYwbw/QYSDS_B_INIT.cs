using Newtonsoft.Json;

namespace DalraRia.Miroto.RequestYwbw
{
    /// <summary>
    /// 企业所得税B表-表单初始化
    /// </summary>
    [PackServiceidActionConfigItem("FW_DZSWJ_QYSDSYJD_B_CSH", "sb10413InitService")]
    public class QYSDS_B_INIT:Sb_INIT
    {
    }
}
