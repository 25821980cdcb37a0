/*
 * Sends Sb_Submit's params and datas body unchanged, under its own attribute values.
 */
using Newtonsoft.Json;

namespace DalraRia.Miroto.RequestYwbw
{
    [PackServiceidActionConfigItem("FW_DZSWJ_QYSDSYJD_B_TJ", "sb10413Submit")]
    public class QYSDS_B_COMMIT:Sb_Submit
    {
    }
}
