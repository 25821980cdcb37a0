/*
 * Keeps settings in two places: Get and Set read and write name/value rows in the database's
 * config table, while GetVal, SetVal and RemoveVal use an in-memory dictionary that lasts only
 * while the process runs and is never written to that table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SOLMEREN.Tools;

namespace PersonalIncomeTaxDataBackup
{
    class AppInfo
    {
        public static string Get(string name)
        {
            return DataBase.ExecuteScalar<string>("select val from config where name='{0}'", EscapeSql(name));
        }

        public static void Set(string name, string value)
        {
            string sql = "select val from config where name='{0}'";
            if (DataBase.ExecuteDataTable(sql, EscapeSql(name)).Rows.Count > 0)
            {
                DataBase.ExecuteNonQuery("update config set val='{1}' where name='{0}'", EscapeSql(name), EscapeSql(value));
            }
            else
            {
                DataBase.ExecuteNonQuery("insert into config(name,val) values('{0}','{1}')", EscapeSql(name), EscapeSql(value));
            }
        }

        private static string EscapeSql(string text)
        {
            // Doubles each single quote, so O'Brien becomes O''Brien inside the quoted SQL
            // literal; null passes through as null.
            return text == null ? null : text.Replace("'", "''");
        }

        private static Dictionary<string, object> Values = new Dictionary<string, object>();

        public static T GetVal<T>(string name)
        {
            if (Values.ContainsKey(name))
            {
                // The cast throws if the stored object is not a T.
                return (T)Values[name];
            }
            else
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
