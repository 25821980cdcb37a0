/*
 * Inherits the Sb_Submit body, including the params field serialized as "sfyczb", and sets its own
 * attribute values.
 */
using Newtonsoft.Json;

namespace DalraRia.Miroto.RequestYwbw
{
    [PackServiceidActionConfigItem("FW_DZSWJ_ZZSYBNSR_TJ", "sb10101Submit")]
    public class ZZS_YBNSR_COMMIT:Sb_Submit
    {
    }
}
