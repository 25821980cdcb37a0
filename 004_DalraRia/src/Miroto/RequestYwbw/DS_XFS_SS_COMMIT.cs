namespace DalraRia.Miroto.RequestYwbw
{
    /// <summary>
    /// 消费税_烟【MSD0001】
    /// </summary>
    [PackServiceidActionConfigItem("FW_DZSWJ_XFS_QT_TJ", "sb10306Submit")]
    public class DS_XFS_SS_COMMIT : Sb_Submit
    { 
    }
}
