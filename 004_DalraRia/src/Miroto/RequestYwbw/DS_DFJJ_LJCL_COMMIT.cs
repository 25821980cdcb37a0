namespace DalraRia.Miroto.RequestYwbw
{
    /// <summary>
    /// 路基材料
    /// </summary>
    [PackServiceidActionConfigItem("FW_DZSWJ_LJCLF_TJ", "sb10514Submit")]
    public class DS_DFJJ_LJCL_COMMIT : Sb_Submit
    {

    }
}
