/*
 * Keeps named settings in two ways. Get and Set read and write the val column of a config table
 * through DataBase. Set updates the row if one exists for the name and inserts one otherwise.
 * GetVal, SetVal and RemoveVal keep values in a static in-memory dictionary, which lasts only as
 * long as the process.
 */
using System.Collections.Generic;
using SOLMEREN.Tools;

namespace TomatoClock
{
    class AppInfo
    {
        public static string Get(string name)
        {
            return DataBase.ExecuteScalar<string>("select val from config where name='{0}'", name);
        }
        public static void Set(string name, string value)
        {
            string sql_str = "select val from config where name='{0}'";
            if (DataBase.ExecuteDataTable(sql_str, name).Rows.Count > 0)
            {
                DataBase.ExecuteNonQuery("update config set val='{1}' where name='{0}'", name, value);
            }
            else
            {
                DataBase.ExecuteNonQuery("insert into config(name,val) values('{0}','{1}')", name, value);
            };
        }

        static Dictionary<string, object> Values = new Dictionary<string, object>();

        public static T GetVal<T>(string name)
        {
            // A missing name yields default(T), such as null for string or 0 for int. A stored
            // value of another type makes the cast throw InvalidCastException.
            if (Values.ContainsKey(name))
            {
                return (T)Values[name];
            }

            return default(T);
        }
        
        public static void RemoveVal(string name)
        {
            Values.Remove(name);
        }
        
        public static void SetVal<T>(string name, T value)
        {
            Values[name] = value;
        }
    }
}
