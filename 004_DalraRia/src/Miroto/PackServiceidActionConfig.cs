using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;
using System.IO;
using System.Collections.Generic;

namespace DalraRia.Miroto
{
    public abstract class PackServiceidActionConfig
    {
        /// <summary>
        /// Service id and sign of each PackType, read from its attributes.
        /// </summary>
        private readonly static Dictionary<PackType, PackServiceidActionConfigItemAttribute> _pack;
        static PackServiceidActionConfig()
        {
            _pack = new Dictionary<PackType, PackServiceidActionConfigItemAttribute>();
            // The static constructor runs once, on first use of the type. Where the template
            // Miroto.txt is in the working directory, it also writes one request class file per
            // PackType value, as at development time.
            Type smtype = typeof(PackType);

            string str = File.Exists("Miroto.txt") ? File.ReadAllText("Miroto.txt") : null;
            foreach (var item in smtype.GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public))
            {
                object[] attrs = (object[])item.GetCustomAttributes(true);

                // Each attribute is found by its type, in whatever order the runtime lists them.
                var d = Array.Find(attrs, a => a is System.ComponentModel.DescriptionAttribute) as System.ComponentModel.DescriptionAttribute;
                var c = Array.Find(attrs, a => a is PackServiceidActionConfigItemAttribute) as PackServiceidActionConfigItemAttribute;
                _pack[(PackType)item.GetValue(null)] = c;
                if (str == null)
                    continue;

                // Example: ServiceID "A" and Sign "B" give "[A=B]" for the {Config} placeholder.
                string f = string.Format("[{0}={1}]", c.ServiceID, c.Sign);
                File.WriteAllText(item.Name + ".cs", str.Replace("{ClassName}", item.Name).Replace("{Config}", f).Replace("{Description}", d.Description));
            }
        }
        public static PackServiceidActionConfigItemAttribute Get(PackType type)
        {
            return _pack[type];
        }
    }
}
