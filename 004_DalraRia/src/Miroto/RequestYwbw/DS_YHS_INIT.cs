namespace DalraRia.Miroto.RequestYwbw
{
    /// <summary>
    /// 印花税
    /// </summary>
    [PackServiceidActionConfigItem("FW_DZSWJ_YHS_CSH", "sb10509InitService")]
    public class DS_YHS_INIT : Sb_INIT
    {
    }
}
