namespace DalraRia.Miroto.RequestYwbw
{
    /// <summary>
    /// 文化事业建设费
    /// </summary>
    [PackServiceidActionConfigItem("FW_DZSWJ_WHSY_CSH", "sb10601InitService")]
    public class DS_WHSYJSF_INIT : Sb_INIT
    {
       
    }
}
