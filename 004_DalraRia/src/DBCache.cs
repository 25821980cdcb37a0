/*
 * Stores named string values in the t_cache table through MetroDatabase. Reads swallow errors. Set
 * calls Get to choose between INSERT and UPDATE, and Del reads the value before deleting its row.
 */
using System;

namespace DalraRia
{
    public abstract class DBCache
    {
        public static string Get(string name)
        {
            // Any exception counts as a miss, so a failing read and an absent name both return
            // null, and Set then tries an INSERT.
            try
            {
                return MetroDatabase.FetchOne("CacheName", name, "Value");
            }
            catch (Exception ex)
            { }

            return null;
        }

        public static string Del(string name)
        {
            string value = Get(name);
            if (value != null)
            {
                MetroDatabase.Delete("CacheName", name);
            }
            return value;
        }

        public static void Set(string name, string value)
        {
            if (Get(name) == null)
            {
                string sql = "INSERT INTO t_cache (CacheName,Value,CreateTime) VALUES ('{0}', '{1}', '{2}')";
                MetroDatabase.ExecuteUpdate(sql, Escape(name), Escape(value), Time.DateNow);
            }
            else
            {
                string sql = "UPDATE t_cache SET Value = '{1}' WHERE CacheName = '{0}'";
                MetroDatabase.ExecuteUpdate(sql, Escape(name), Escape(value));
            }
        }

        /// <summary>
        /// Doubles each single quote so the text stays inside the quoted SQL literal: it's becomes
        /// it''s.
        /// </summary>
        private static string Escape(string text)
        {
            return text == null ? null : text.Replace("'", "''");
        }
    }
}
