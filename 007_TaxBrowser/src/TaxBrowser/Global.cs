using System;
using System.Collections.Generic;
using Chromium.WebBrowser;

namespace TaxBrowser
{
    /// <summary>
    /// 版本：CA 版、企业版、数据中心版
    /// </summary>
    public enum Apptype
    {
        Ca,
        Ent,
        Datahub,
        /// <summary>
        /// 普通版，用 IE 内核
        /// </summary>
        Ie,
    }

    /// <summary>
    /// 首页类型
    /// </summary>
    public enum PageType
    {
        Home,
        SourceReporting,
    }

    /// <summary>
    /// The edition flags Start.Init derives, and the program's open browsers.
    /// </summary>
    public static class Global
    {
        public static bool IsHidden;
        public static bool IsCa;
        public static bool IsEnt;
        public static bool IsDatahub;
        public static bool IsChrome;
        public static bool IsKpi;
        public static bool IsBbt;
        public static PageType Page;
        public static bool UpdateMainBtn;
        public static List<ChromiumWebBrowser> ChromiumBrowsers;
    }

    /// <summary>
    /// The program's settings (Properties.Settings, in TaxBrowser.exe.config).
    /// </summary>
    public static class Configurations
    {
        public static string AppdataPath => Environment.ExpandEnvironmentVariables(Properties.Settings.Default.AppdataPath);

        public static Apptype Apptype => (Apptype)Enum.Parse(typeof(Apptype), Properties.Settings.Default.Apptype);

        public static PageType Page => (PageType)Enum.Parse(typeof(PageType), Properties.Settings.Default.Page);

        public static string FirstDisplay => Properties.Settings.Default.FirstDisplay;
    }

    public static class Browsers
    {
        /// <summary>
        /// Closes every embedded Chromium browser; one that fails to close is skipped.
        /// </summary>
        public static void TryCloseChromiumInstance()
        {
            foreach (var browser in Global.ChromiumBrowsers.ToArray())
            {
                try
                {
                    browser.Dispose();
                }
                catch (Exception ex)
                {
                    SOLMEREN.Tools.Log.Write(ex);
                }
            }
            Global.ChromiumBrowsers.Clear();
        }
    }

    /// <summary>
    /// The tax site the browser opens.
    /// </summary>
    public class SiteClient
    {
        public string GetAddress()
        {
            return Properties.Settings.Default.SiteAddress.TrimEnd('/');
        }
    }
}
