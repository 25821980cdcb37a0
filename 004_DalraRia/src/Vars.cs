/*
 * Keeps process-wide session state: named static fields for login and period values, plus a
 * name-keyed dictionary that Set, Get, Remove and Clear read and write. Every member is static, so
 * all callers share the same values.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Tools;
using System.Runtime.CompilerServices;

namespace DalraRia
{
    public abstract class Vars
    {
        /// <summary>
        /// Evaluated once when the class is first initialized, so it keeps that date until
        /// something assigns it again.
        /// </summary>
        public static DateTime Today = DateTime.Now.Date; //服务器的日期，很可能跟实体机的日期不同步
        public static LoginInfo User = null;
        public static string SSQQ = "";
        public static string AREA_ID = "";
        public static string TOKEN = "";
        public static string UID = "";
        public static string SSQZ = "";
        public static string COLOR = "#666";
        public static string SSQXQ = "";
        public static string SSQXZ = "";
        public static string ZFRQ = "";
        public static JavaScriptArray BindNsr;

        /// <summary>
        /// Keys compare case-sensitively, and values are held as dynamic, so any type can be
        /// stored.
        /// </summary>
        private static Dictionary<string, dynamic> data = new Dictionary<string, dynamic>();

        /// <summary>
        /// 保存变量到内存中
        /// </summary>
        /// <typeparam name="T">保存的数据类型</typeparam>
        /// <param name="name">变量的名称</param>
        /// <param name="data">保存的数据</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Set<T>(string name, T data)
        {
            // Indexer assignment adds the name or overwrites it, so setting a name twice keeps
            // only the last value.
            Vars.data[name] = data;
        }

        /// <summary>
        /// 移除掉内存中的变量
        /// </summary>
        /// <param name="name">变量的名称</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Remove(string name)
        {
            // A missing name is a no-op.
            if (Vars.data.ContainsKey(name))
            {
                Vars.data.Remove(name);
            }
        }

        /// <summary>
        /// 从内存中获取得变量
        /// </summary>
        /// <typeparam name="T">变量的数据类型</typeparam>
        /// <param name="name">变量的名称</param>
        /// <returns>变量数据</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T Get<T>(string name) where T : class
        {
            var value = (dynamic)null;

            if (Vars.data.ContainsKey(name))
            {
                value = Vars.data[name];
            }

            // A missing name yields null, but a stored value of another type fails at this cast
            // rather than returning null.
            return (T)value;
        }

        /// <summary>
        /// 清理所有保存在内存中的变量
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Clear()
        {
            // Only the dictionary is emptied; the static fields above keep their values.
            Vars.data.Clear();
        }
    }

}
