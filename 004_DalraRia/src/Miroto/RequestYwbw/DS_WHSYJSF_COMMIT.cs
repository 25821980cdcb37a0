namespace DalraRia.Miroto.RequestYwbw
{
    /// <summary>
    /// 文化事业建设费
    /// </summary>
    [PackServiceidActionConfigItem("FW_DZSWJ_WHSY_TJ", "sb10601Submit")]
    public class DS_WHSYJSF_COMMIT : Sb_Submit
    {
    }
}
