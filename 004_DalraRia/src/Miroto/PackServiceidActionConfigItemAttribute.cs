/*
 * Attribute holding two strings, a service id and a sign, that request code reads from a PackType
 * field or a request type.
 */
using System;

namespace DalraRia.Miroto
{
    public class PackServiceidActionConfigItemAttribute : System.Attribute
    {
        /// <summary>
        /// Both values are stored as given, without checks.
        /// </summary>
        public PackServiceidActionConfigItemAttribute(string serid, string sign)
        {
            ServiceID = serid;
            Sign = sign;
        }
        /// <summary>
        /// Get 服务唯一标识
        /// </summary>
        public string ServiceID { get; set; }
        /// <summary>
        /// Get 数据服务处理方式
        /// </summary>
        public string Sign { get; set; }
    }
}
