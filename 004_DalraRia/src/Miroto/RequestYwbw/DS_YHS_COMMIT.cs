namespace DalraRia.Miroto.RequestYwbw
{
    /// <summary>
    /// 印花税
    /// </summary>
    [PackServiceidActionConfigItem("FW_DZSWJ_YHS_TJ", "sb10509Submit")]
    public class DS_YHS_COMMIT : Sb_Submit
    { 
    }
}
