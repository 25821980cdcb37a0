using Tools;

namespace DalraRia
{
    /// <summary>
    /// The addresses come from config.ini beside the program: section [TEST] for the test mode,
    /// [ZS] for the live one.
    /// </summary>
    public abstract partial class Conf
    {
        private static void UseTestSettings()
        {
            UseSettings("TEST");
        }

        private static void UseDefaultSettings()
        {
            UseSettings("ZS");
        }

        private static void UseSettings(string section)
        {
            SOA_HOST = CfgHelper.GetAppConfig(section, "SOA_HOST") ?? "";
            LOCAL_HTML = CfgHelper.GetAppConfig(section, "LOCAL_HTML") ?? "";
            WWW_HOST = CfgHelper.GetAppConfig(section, "WWW_HOST") ?? "";
            USER_TOKEN = CfgHelper.GetAppConfig(section, "USER_TOKEN") ?? "";
            APP_NAME = CfgHelper.GetAppConfig(section, "APP_NAME") ?? "";
            TEST_JS_DIR = CfgHelper.GetAppConfig(section, "TEST_JS_DIR") ?? "";
        }
    }
}
