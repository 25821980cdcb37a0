using System;
using System.Data.SQLite;
using System.IO;
using Newtonsoft.Json;

namespace DalraRia
{
    /// <summary>
    /// The t_cache table (CacheName, Value, CreateTime) in DalraRia.db beside the program.
    /// </summary>
    public static class MetroDatabase
    {
        public static string CONN = "Data Source=" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DalraRia.db");

        private static SQLiteCommand Command(SQLiteConnection conn, string sql, string key)
        {
            conn.Open();
            new SQLiteCommand("CREATE TABLE IF NOT EXISTS t_cache (CacheName TEXT, Value TEXT, CreateTime TEXT)", conn).ExecuteNonQuery();
            var cmd = new SQLiteCommand(sql, conn);
            cmd.Parameters.AddWithValue("@key", key);
            return cmd;
        }

        /// <summary>
        /// The column valueColumn of the first row whose keyColumn is key, or null.
        /// </summary>
        public static string FetchOne(string keyColumn, string key, string valueColumn)
        {
            using (var conn = new SQLiteConnection(CONN))
            using (var cmd = Command(conn, $"SELECT {valueColumn} FROM t_cache WHERE {keyColumn} = @key", key))
            {
                var value = cmd.ExecuteScalar();
                return value == null || value is DBNull ? null : value.ToString();
            }
        }

        public static int Delete(string keyColumn, string key)
        {
            using (var conn = new SQLiteConnection(CONN))
            using (var cmd = Command(conn, $"DELETE FROM t_cache WHERE {keyColumn} = @key", key))
                return cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Runs SQL whose values the caller has formatted in, as SOLMEREN.Tools.DataBase does.
        /// </summary>
        public static int ExecuteUpdate(string sql, params object[] args)
        {
            using (var conn = new SQLiteConnection(CONN))
            using (var cmd = Command(conn, string.Format(sql, args), null))
                return cmd.ExecuteNonQuery();
        }
    }

    public static class Time
    {
        public static string DateNow
        {
            get { return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"); }
        }
    }

    public static class Util
    {
        /// <summary>
        /// The time stamped on XML made now.
        /// </summary>
        public static DateTime XMLCreatedate
        {
            get { return DateTime.Now; }
        }
    }

    public static class Loggers
    {
        /// <summary>
        /// The business log, written through SOLMEREN.Tools.Log.
        /// </summary>
        public static class BW
        {
            public static void Error(string message, Exception ex = null)
            {
                SOLMEREN.Tools.Log.Error(ex == null ? message : message + "\r\n" + ex);
            }
        }
    }

    public static class FileUtil
    {
        /// <summary>
        /// Creates the folder that a file path lies in.
        /// </summary>
        public static void EnsureDir(string path)
        {
            // Callers write Windows paths; the separators are read as this system's.
            Directory.CreateDirectory(Path.GetDirectoryName(path.Replace('\\', Path.DirectorySeparatorChar)));
        }
    }

    public static class Helper
    {
        /// <summary>
        /// The first entry of appinfo.json (beside the program, a JSON array of objects) whose key
        /// field equals value, or null.
        /// </summary>
        public static JavaScriptObject GetAppInfo(string key, string value)
        {
            var file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "appinfo.json");
            if (!File.Exists(file))
                return null;
            foreach (JavaScriptObject info in JsonConvert.DeserializeObject<JavaScriptArray>(File.ReadAllText(file)))
            {
                object field;
                if (info.TryGetValue(key, out field) && Equals(field, value))
                    return info;
            }
            return null;
        }
    }
}

namespace SolrimexWebNew.Common
{
    using System.Xml;
    using AxCELL50Lib;

    /// <summary>
    /// Form templates: XML files beside the program, one &lt;cell sheet row col locked name&gt;text&lt;/cell&gt;
    /// element per set cell.
    /// </summary>
    public static class FunUtil
    {
        public static string XmlSZrw(string fileName)
        {
            return File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fileName));
        }

        public static void InitXmlToCell(AxCell cell, string xml)
        {
            var doc = new XmlDocument();
            doc.LoadXml(xml);
            foreach (XmlElement item in doc.GetElementsByTagName("cell"))
            {
                int sheet = int.Parse(item.GetAttribute("sheet") == "" ? "0" : item.GetAttribute("sheet"));
                int row = int.Parse(item.GetAttribute("row"));
                int col = int.Parse(item.GetAttribute("col"));
                cell.SetText(sheet, row, col, item.InnerText);
                cell.GetCellFormatByIndex(sheet, row, col).Locked = item.GetAttribute("locked") == "true";
                if (item.GetAttribute("name") != "")
                {
                    cell.SetCurSheet(sheet);
                    cell.DefineName(item.GetAttribute("name"), row, col);
                }
            }
        }
    }
}
