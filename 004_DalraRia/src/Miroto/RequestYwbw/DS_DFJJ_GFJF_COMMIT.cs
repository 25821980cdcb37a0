namespace DalraRia.Miroto.RequestYwbw
{
    /// <summary>
    /// 广发基金
    /// </summary>
    [PackServiceidActionConfigItem("FW_DZSWJ_GFJF_TJ", "sb10520Submit")]
    public class DS_DFJJ_GFJF_COMMIT : Sb_Submit
    {
    }
}
