/*
 * Holds process-wide settings: static address and token fields, plus Get and Set over the WPF
 * application's Properties dictionary. The static constructor blanks every field, applies test or
 * default settings according to the MODE property, then stores the token as the USER_TOKEN
 * property. MIROTO chooses its key, address and action the same way on first use.
 */
using System;
using System.Windows;

namespace DalraRia
{
    public abstract partial class Conf
    {
        public static string SOA_HOST;
        public static string LOCAL_HTML;
        public static string WWW_HOST;
        public static string USER_TOKEN;
        public static string APP_NAME;
        public static string TEST_JS_DIR;

        /// <summary>
        /// Returns null for an absent name, and otherwise the ToString text of the stored value.
        /// </summary>
        public static string Get(string name)
        {
            object value = Application.Current.Properties[name];
            return value != null ? value.ToString() : null;
        }

        public static void Set(string name, string value)
        {
            Application.Current.Properties[name] = value;
        }

        static Conf()
        {
            SOA_HOST = "";
            LOCAL_HTML = "";
            WWW_HOST = "";
            USER_TOKEN = "";
            APP_NAME = "";
            TEST_JS_DIR = "";

            // PrivaRa's App sets MODE to TEST when a file named test sits beside the program.
            bool matched = Application.Current.Properties.Contains("MODE")
                && Application.Current.Properties["MODE"].ToString() == "TEST";
            if (matched)
            {
                UseTestSettings();
            }
            else
            {
                UseDefaultSettings();
            }

            // Runs after the mode settings, so the stored token is Vars.TOKEN when it is
            // non-empty, and otherwise the USER_TOKEN field as those settings left it.
            Set("USER_TOKEN", string.IsNullOrEmpty(Vars.TOKEN) ? USER_TOKEN : Vars.TOKEN);
        }

        public abstract class MIROTO
        {
            public static string KEY;
            public static string URL;
            public static readonly string ID;
            public static string ACTION;

            static MIROTO()
            {
                KEY = "<MIROTO_KEY_A>";
                URL = "";
                ID = "<MIROTO_APP_ID>";
                ACTION = "";

                // Repeats the switch from the Conf constructor; the KEY set above is kept only when
                // it matches.
                bool matched = Application.Current.Properties.Contains("MODE")
                    && Application.Current.Properties["MODE"].ToString() == "TEST";
                if (!matched)
                {
                    KEY = "<MIROTO_KEY_B>";
                    URL = "";
                    ACTION = "";
                }
                // The gateway's address and action come from config.ini, as Conf's other addresses.
                string section = matched ? "TEST" : "ZS";
                // A null from config.ini keeps the value already set above.
                URL = Tools.CfgHelper.GetAppConfig(section, "MIROTO_URL") ?? URL;
                ACTION = Tools.CfgHelper.GetAppConfig(section, "MIROTO_ACTION") ?? ACTION;
            }
        }
    }
}
