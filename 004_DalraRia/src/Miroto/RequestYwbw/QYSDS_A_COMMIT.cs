/*
 * Form submission request that inherits Sb_Submit's params and datas body and differs only in its
 * attribute values.
 */
using Newtonsoft.Json;

namespace DalraRia.Miroto.RequestYwbw
{
    [PackServiceidActionConfigItem("FW_DZSWJ_QYSDSYJD_A_TJ", "sb10412Submit")]
    public class QYSDS_A_COMMIT:Sb_Submit
    {
    }
}
