/*
 * Static startup helpers for a WPF app: they bring an existing window to the front by title, turn
 * image bytes into a bitmap, set edition flags on Global from Configurations, start the Chromium
 * runtime for editions that use it, write a few registry values, and shut the app down. Init has
 * to run before InitChrome, because InitChromeReal reads the IsChrome flag that Init sets. Exit
 * uses the browser list that InitChromeReal creates to decide whether Chromium instances need
 * closing.
 */
using SOLMEREN.Tools;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using static SOLMEREN.Tools.NativeMethod;
using Microsoft.Win32;
using System.Web;
using System.Windows.Media.Imaging;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Windows.Forms;
using System.Management;

namespace TaxBrowser
{
    /// <summary>
    /// Abstract with only static members, so it is never created and only used through the class
    /// name.
    /// </summary>
    public abstract class Start
    {
        public static StartupEventArgs Args { get; set; }
        private static Dictionary<string, string> DicIe = new Dictionary<string, string>
        {
            { "taxbrowser.exe", "9999" }
        };

        /// <summary>
        /// 查找窗口句柄，如果有句柄置顶窗口
        /// </summary>
        /// <param name="WindowTitle">窗口标题</param>
        /// <returns></returns>
        public static IntPtr HasWindows(string WindowTitle)
        {
            //查找现有的客户端程序的窗口
            IntPtr CHandle = FindWindow(null, WindowTitle);
            // FindWindow gives IntPtr.Zero when no top-level window has this title, and the method
            // then returns IntPtr.Zero so callers can tell that no window was found.
            if (CHandle != IntPtr.Zero)
            {
                //let the window prompt at the tasknar.
                uint threadId = GetWindowThreadProcessId(CHandle, IntPtr.Zero);
                uint threadProcessId = GetWindowThreadProcessId(GetForegroundWindow(), IntPtr.Zero);
                // Attaching the foreground window's thread input to the target window's thread
                // lets SetForegroundWindow take effect from this process.
                AttachThreadInput(threadProcessId, threadId, 1);
                //判断窗口是否已经被隐藏
                if (IsWindowVisible(CHandle))
                {
                    //使窗口显示出来，即还原，激话
                    if (IsIconic(CHandle))
                    {
                        // Restore un-minimizes the window. A hidden window instead takes the
                        // ShowWindow branch with Normal.
                        ShowWindowAsync(CHandle, (int)ShowWindowCommands.Restore);
                    }
                    //窗口前置
                    SetForegroundWindow(CHandle);

                }
                else
                {
                    //使窗口显示
                    ShowWindow(CHandle, (int)ShowWindowCommands.Normal);
                }
                // Detach once the window is shown so the two threads do not keep a shared input
                // queue.
                AttachThreadInput(threadProcessId, threadId, 0);
                return CHandle;
            }
            return IntPtr.Zero;
        }
        public static System.Windows.Media.Imaging.BitmapImage ByteArrayToBitmapImage(byte[] byteArray)
        {
            var stream = new MemoryStream(byteArray);
            var bitmapImage = new System.Windows.Media.Imaging.BitmapImage();
            //Set the Stream
            bitmapImage.BeginInit();
            bitmapImage.StreamSource = stream;
            // OnLoad makes EndInit decode the whole stream at once, so the returned image does not
            // read from the stream afterwards.
            bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
            bitmapImage.EndInit();
            return bitmapImage;
        }
        /// <summary>
        /// 初始化启动
        /// </summary>
        public static void Init()
        {
            // Hidden mode is on only when both the appdata folder and its Logs/strace.log file
            // exist.
            Global.IsHidden = Directory.Exists(Configurations.AppdataPath) && File.Exists(Configurations.AppdataPath + "/Logs/strace.log");
            Global.IsCa = Configurations.Apptype == Apptype.Ca;
            Global.IsEnt = Configurations.Apptype == Apptype.Ent;
            Global.IsDatahub = Configurations.Apptype == Apptype.Datahub;
            // For example, with Apptype.Datahub, IsChrome and IsBbt are true but IsKpi is false,
            // since IsKpi covers only Ca and Ent.
            Global.IsChrome = Global.IsCa || Global.IsEnt || Global.IsDatahub;
            Global.IsKpi = Global.IsCa || Global.IsEnt;
            Global.IsBbt = Global.IsCa || Global.IsEnt || Global.IsDatahub;
            Global.Page = Configurations.Page;
            // The main button update is off only for the SourceReporting page.
            Global.UpdateMainBtn = Configurations.Page != PageType.SourceReporting;
        }
        public static void InitChrome()
        {
            InitChromeReal();
        }
        /// <summary>
        /// Sets up the browser runtime (in the Chrome folder beside the program) when the edition
        /// uses Chrome.
        /// </summary>
        public static void InitChromeReal()
        {
            if (!Global.IsChrome)
                return;
            // The runtime is loaded from the Chrome folder under the program's base directory.
            ChromiumBrowser.ChromiumConfig.Init(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Chrome"));
            // A non-null list is what Exit checks before trying to close Chromium instances.
            Global.ChromiumBrowsers = new List<Chromium.WebBrowser.ChromiumWebBrowser>();
        }
        public static void AutoStart()
        {
        }
        private static int GetFirstScreenID()
        {
            var screens = System.Windows.Forms.Screen.AllScreens;
            foreach (var screen in screens)
            {
                var shortName = System.IO.Path.GetFileName(screen.DeviceName);
                // Device names look like \\.\DISPLAY2, so GetFileName reduces that to DISPLAY2 for
                // comparison; if no screen matches, index 0 is returned.
                if (shortName == Configurations.FirstDisplay) return screens.ToList().IndexOf(screen);
            }
            return 0;
        }
        public static void SetIeVersion(string appname)
        {
            try
            {
                RegistryKey rk = Registry.LocalMachine;            //创建一个RegistryKey变量，指向注册表中的某个子键的默认子键值
                // Opening the HKLM Environment key for writing needs administrator rights; a
                // denied or missing key throws, and the catch below handles it.
                RegistryKey keys = rk.OpenSubKey("SYSTEM", true).OpenSubKey("CurrentControlSet", true).OpenSubKey("Control", true).OpenSubKey("Session Manager", true).OpenSubKey("Environment", true);
                {
                    keys.SetValue("__COMPAT_LAYER", "IehternetExplorer");
                    keys.Close();
                }
                rk.Close();
                // The key under HKEY_USERS is created or opened and then closed at once, with no
                // values written.
                RegistryKey rkeys = Registry.Users.CreateSubKey(@"Seal\LabPower");
                rkeys.Close();
                RegistryKey currentuser = Registry.CurrentUser;
                // CreateSubKey opens the key if it already exists, so running again just
                // overwrites Distribute.
                RegistryKey softwares = currentuser.CreateSubKey(@"SeaCache");
                softwares.SetValue("Distribute", "Online");
                softwares.Close();
                Console.WriteLine("正常");
            }
            catch (Exception e)
            {
                // Any failure only prints the message, and registry writes that finished before it
                // are kept.
                Console.WriteLine("异常" + e.Message);
            }
        }
        public static void Set_FEATURE_SCRIPTURL_MITIGATION(string appname)
        {
        }
        /// <summary>
        /// 退出
        /// </summary>
        public static void Exit()
        {
            if (Global.ChromiumBrowsers != null)
            {
                // The list exists only once InitChromeReal has run for a Chrome edition.
                Browsers.TryCloseChromiumInstance();
            }
            System.Windows.Application.Current.Shutdown();
        }
    }
}
