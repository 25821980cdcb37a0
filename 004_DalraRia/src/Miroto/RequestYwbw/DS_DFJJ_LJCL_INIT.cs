namespace DalraRia.Miroto.RequestYwbw
{
    /// <summary>
    /// 路基材料
    /// </summary>
    [PackServiceidActionConfigItem("FW_DZSWJ_LJCLF_CSH", "sb10514InitService")]
    public class DS_DFJJ_LJCL_INIT : Sb_INIT
    {


    }
}
