namespace DalraRia.Miroto.RequestYwbw
{
    /// <summary>
    /// 消费税_烟【MSD0001】
    /// </summary>
    [PackServiceidActionConfigItem("FW_DZSWJ_XFS_QT_CSH", "sb10306InitService")]
    public class DS_XFS_SS_INIT : Sb_INIT
    { 
    }
}
