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
        /// The dictionary is created but never filled in the code shown.
        /// </summary>
        private readonly static Dictionary<PackType, PackServiceidActionConfigItemAttribute> _pack;
        static PackServiceidActionConfig()
        {
            _pack = new Dictionary<PackType, PackServiceidActionConfigItemAttribute>();
            // The static constructor runs once, on first use of the type, and writes one .cs file
            // per public static field of this type.
            Type smtype = typeof(Interface.通用信息报告请求类型);

            // Miroto.txt is read relative to the working directory; if it is absent the type
            // initializer throws and the class cannot be used.
            string str = File.ReadAllText("Miroto.txt");
            foreach (var item in smtype.GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public))
            {
                object[] attrs = (object[])item.GetCustomAttributes(true);

                // Assumes attribute order: index 0 is the Description, index 1 the pack config; a
                // different order or count makes these null or throws.
                var d = attrs[0] as System.ComponentModel.DescriptionAttribute;
                var c = attrs[1] as PackServiceidActionConfigItemAttribute;

                // Example: ServiceID "A" and Sign "B" give "[A=B]" for the {Config} placeholder.
                string f = string.Format("[{0}={1}]", c.ServiceID, c.Sign);
                File.WriteAllText(item.Name + ".cs", str.Replace("{ClassName}", item.Name).Replace("{Config}", f).Replace("{Description}", d.Description));
            }
        }
        public static PackServiceidActionConfigItemAttribute Get(PackType type)
        {
            return null;
        }
    }
}
