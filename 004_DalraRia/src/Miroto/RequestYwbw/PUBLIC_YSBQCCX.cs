/*
 * Query request that reuses the base class's taxpayer number, month and year fields under
 * different attribute values.
 */
using Newtonsoft.Json;

namespace DalraRia.Miroto.RequestYwbw
{
    /// <summary>
    /// 一表清册查询-请求类
    /// </summary>
    [PackServiceidActionConfigItem("FW_DZSWJ_YQC", "queryYsbqcService")]
    public class PUBLIC_YSBQCCX:PUBLIC_YSBWSBCX
    {
        
        public PUBLIC_YSBQCCX()
        {
            
        }
    }
}
