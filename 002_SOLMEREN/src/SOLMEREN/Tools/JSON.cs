using System;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;

namespace SOLMEREN.Tools
{
    /// <summary>
    /// Abstract with only static members, so it is used without creating an instance.
    /// </summary>
    public abstract class JSON
    {

        /// <summary>
        /// 解析JSON字符串为特定对象类型数据
        /// </summary>
        /// <typeparam name="T">特定类型T</typeparam>
        /// <param name="json">JSON string字符串类型数据</param>
        /// <returns>任意对象类型</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T Parse<T>(string json) where T : class
        {
            // Newtonsoft maps nested objects and arrays, as JavaScriptObject and JavaScriptArray
            // where T asks for them.
            return JavaScriptConvert.DeserializeObject<T>(json);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToJSON(Object data)
        {
            return JavaScriptConvert.SerializeObject(data);
        }
    }
}
