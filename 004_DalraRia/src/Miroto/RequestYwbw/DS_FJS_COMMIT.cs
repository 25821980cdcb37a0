namespace DalraRia.Miroto.RequestYwbw
{
    /// <summary>
    /// 防洪费
    /// </summary>
    [PackServiceidActionConfigItem("FW_DZSWJ_FJS_TJ", "sb10516Submit")]
    public class DS_FJS_COMMIT : Sb_Submit
    {
    }
}
