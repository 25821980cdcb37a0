using System;
using System.Globalization;
using System.IO;
using LitJson;

namespace Tools
{
    public static class JsonDataExtensions
    {
        /// <summary>
        /// A JSON number or numeric string as an int.
        /// </summary>
        public static int ToInt(this JsonData data)
        {
            return int.Parse(data.ToString(), CultureInfo.InvariantCulture);
        }
    }

    public static class DataConvert
    {
        /// <summary>
        /// "31011.414" to 31011.414 and "16.95%" to 0.1695; text that is no number gives 0.
        /// </summary>
        public static double ConvertStringDouble(string value)
        {
            double d;
            double.TryParse(value.Trim().TrimEnd('%'), NumberStyles.Any, CultureInfo.InvariantCulture, out d);
            return value.Trim().EndsWith("%") ? d / 100 : d;
        }
    }

    /// <summary>
    /// Reads the program's settings from config.ini beside it: [section] lines, then key=value.
    /// </summary>
    public static class CfgHelper
    {
        public static string GetAppConfig(string section, string key)
        {
            var file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config.ini");
            if (!File.Exists(file))
                return null;
            string current = null;
            foreach (var raw in File.ReadAllLines(file))
            {
                var line = raw.Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                    current = line.Substring(1, line.Length - 2).Trim();
                else if (current == section && line.Contains("=") && line.Substring(0, line.IndexOf('=')).Trim() == key)
                    return line.Substring(line.IndexOf('=') + 1).Trim();
            }
            return null;
        }
    }
}
