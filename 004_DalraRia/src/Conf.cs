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

            // Both the property key and the value it is compared with are empty strings here, so
            // this test decides between test and live settings.
            bool matched = Application.Current.Properties.Contains("")
                && Application.Current.Properties[""].ToString() == "";
            if (matched)
            {
                UseTestSettings();
            }
            else
            {
                UseDefaultSettings();
            }

            // A non-empty Vars.TOKEN takes priority over the token chosen by the settings above.
            Set("", string.IsNullOrEmpty(Vars.TOKEN) ? USER_TOKEN : Vars.TOKEN);
        }

        public abstract class MIROTO
        {
            public static string KEY;
            public static string URL;
            /// <summary>
            /// ID is readonly and is never changed by the branch below, unlike KEY, URL and ACTION.
            /// </summary>
            public static readonly string ID;
            public static string ACTION;

            static MIROTO()
            {
                KEY = "<MIROTO_KEY_A>";
                URL = "";
                ID = "<MIROTO_APP_ID>";
                ACTION = "";

                // Repeats the switch from the Conf constructor; the KEY, URL and ACTION set above
                // are kept only when it matches.
                bool matched = Application.Current.Properties.Contains("")
                    && Application.Current.Properties[""].ToString() == "";
                if (!matched)
                {
                    KEY = "<MIROTO_KEY_B>";
                    URL = "";
                    ACTION = "";
                }
            }
        }
    }
}
