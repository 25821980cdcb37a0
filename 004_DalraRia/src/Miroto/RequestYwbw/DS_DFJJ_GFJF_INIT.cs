namespace DalraRia.Miroto.RequestYwbw
{
    /// <summary>
    /// 广发基金
    /// </summary>
    [PackServiceidActionConfigItem("FW_DZSWJ_GFJF_CSH", "sb10520InitService")]
    public class DS_DFJJ_GFJF_INIT : Sb_INIT
    {

    }
}
