// Stand-in for the Json.NET 1.x types JavaScriptObject, JavaScriptArray and JavaScriptConvert,
// which no served Newtonsoft.Json has. The work is handed on to Newtonsoft.Json 13.
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Newtonsoft.Json
{
    /// <summary>A JSON object whose values are JavaScriptObject, JavaScriptArray or plain CLR values.</summary>
    [JsonConverter(typeof(JavaScriptConverter))]
    public class JavaScriptObject : Dictionary<string, object>
    {
    }

    /// <summary>A JSON array whose items are JavaScriptObject, JavaScriptArray or plain CLR values.</summary>
    [JsonConverter(typeof(JavaScriptConverter))]
    public class JavaScriptArray : List<object>
    {
    }

    public static class JavaScriptConvert
    {
        public static object DeserializeObject(string value)
        {
            return JavaScriptConverter.ToLegacy(JToken.Parse(value));
        }

        public static T DeserializeObject<T>(string value)
        {
            return JsonConvert.DeserializeObject<T>(value);
        }

        public static string SerializeObject(object value)
        {
            return JsonConvert.SerializeObject(value);
        }
    }

    /// <summary>Reads JSON objects and arrays into the legacy types, all the way down.</summary>
    public class JavaScriptConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(JavaScriptObject) || objectType == typeof(JavaScriptArray);
        }

        public override bool CanWrite => false;

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            return reader.TokenType == JsonToken.Null ? null : ToLegacy(JToken.Load(reader));
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }

        internal static object ToLegacy(JToken token)
        {
            switch (token)
            {
                case JObject o:
                    var obj = new JavaScriptObject();
                    foreach (var p in o.Properties())
                        obj[p.Name] = ToLegacy(p.Value);
                    return obj;
                case JArray a:
                    var arr = new JavaScriptArray();
                    foreach (var item in a)
                        arr.Add(ToLegacy(item));
                    return arr;
                default:
                    return ((JValue)token).Value;
            }
        }
    }
}
