namespace DalraRia.Miroto.RequestYwbw
{
    /// <summary>
    /// 防洪费
    /// </summary>
    [PackServiceidActionConfigItem("FW_DZSWJ_FJS_CSH", "sb10516InitService")]
    public class DS_FJS_INIT : Sb_INIT
    { 

    }
}
