/*
 * A form submission that adds no fields, so only the attribute values separate it from other
 * Sb_Submit types.
 */
using Newtonsoft.Json;

namespace DalraRia.Miroto.RequestYwbw
{
    [PackServiceidActionConfigItem("FW_DZSWJ_ZZSXGM_TJ", "sb10102Submit")]
    public class ZZS_XGMNSR_COMMIT:Sb_Submit
    {
    }
}
