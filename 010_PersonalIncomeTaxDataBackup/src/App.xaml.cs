/*
 * Starts the backup helper from arguments passed in by a launching program. The process ends when
 * fewer than two arguments arrive, when the admin check fails, or when a window with the helper's
 * title already exists; in that last case the existing window is restored and brought forward
 * instead. After that, the user fields and settings are parsed into the static Vars and logged.
 * Handlers are then registered so unhandled exceptions are logged and dispatcher errors are shown
 * without closing the app.
 */
using SOLMEREN.Tools;
using System;
using System.Text;
using System.Windows;

namespace PersonalIncomeTaxDataBackup
{
    /// <summary>
    /// App.xaml 的交互逻辑
    /// </summary>
    public partial class App : System.Windows.Application
    {

        protected override void OnStartup(StartupEventArgs e)
        {
            string[] arrUserInfo;
            // Failures in these checks are only logged, so startup still goes on to parse the
            // arguments.
            try
            {
                // Fewer than two arguments ends the process before any window is created.
                if (e.Args.Length < 2)
                {
                    System.Diagnostics.Process.GetCurrentProcess().Kill();
                    System.Windows.Application.Current.Shutdown();
                }
                CheckAdmin(e);
                // A false result means another instance already owns the titled window and has
                // been brought forward, so this one exits.
                if (!Sing(e))
                {
                    System.Diagnostics.Process.GetCurrentProcess().Kill();
                    Current.Shutdown();
                    return;
                }
            }
            catch (Exception ex)
            {
                Log.Write(ex);
            }
            //获取其他app传递过来的参数
            //UserId
            arrUserInfo = e.Args[0].Split('|');
            // Args[0] must split into exactly four '|' fields, e.g. "12|acct|nick|phone" gives
            // UserId "12"; any other count leaves all four user fields empty.
            Vars.UserId = arrUserInfo.Length == 4 ? arrUserInfo[0] : "";
            //账号名
            Vars.UserName = arrUserInfo.Length == 4 ? arrUserInfo[1] : "";
            //昵称
            Vars.NickName = arrUserInfo.Length == 4 ? arrUserInfo[2] : "";
            //登录的手机号
            Vars.Phone = arrUserInfo.Length == 4 ? arrUserInfo[3] : ""; 
            
            // The colour, token and tax directory are read only when exactly four arguments
            // arrive, and the directory has its surrounding quotes trimmed.
            Vars.Color = e.Args.Length == 4 ? e.Args[1] : "";
            Vars.USERTOKEN = e.Args.Length == 4 ? e.Args[2] : "";
            Vars.TaxDirectorys = e.Args.Length == 4 ? e.Args[3].Trim('"') : "";
            Log.Write(e);
            Log.Info(e.Args.Length + "|" + Vars.UserId + " | " + Vars.Color + " | " + Vars.TaxDirectorys +
                " | " + Vars.UserName + " | " + Vars.Phone + " | " + Vars.NickName);

            this.DispatcherUnhandledException += Current_DispatcherUnhandledException;
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);

            base.OnStartup(e);
        }

        /// <summary>
        /// Ends the process when Funs.UseAdmin returns false for these arguments and this
        /// executable's path.
        /// </summary>
        private static void CheckAdmin(StartupEventArgs e)
        {
            if (!Funs.UseAdmin(e.Args, System.Windows.Forms.Application.ExecutablePath))
            {
                System.Diagnostics.Process.GetCurrentProcess().Kill();
            }
        }

        /// <summary>
        /// 遍历所有窗口，防止程序重复开启
        /// </summary>
        /// <param name="WindowTitle"></param>
        /// <returns></returns>
        public static IntPtr HasWindows(string WindowTitle)
        {
            // Walks top-level windows from the desktop's first child through its siblings. It
            // returns the first whose trimmed title, read into a 1000-character buffer, equals
            // WindowTitle, or IntPtr.Zero when none does.
            IntPtr maindesktopHwnd = Win32.GetDesktopWindow();
            IntPtr HWNDtemp = Win32.GetWindow(maindesktopHwnd, GetWindowCmd.GW_CHILD);
            while (HWNDtemp != IntPtr.Zero)
            {
                StringBuilder Title = new StringBuilder(1000);
                Win32.GetWindowText(HWNDtemp, Title, 1000);
                if (Title.ToString().Trim() == WindowTitle)
                    return HWNDtemp;
                // Steps to the next sibling once this one is compared.
                HWNDtemp = Win32.GetWindow(HWNDtemp, GetWindowCmd.GW_HWNDNEXT);
            }

            return IntPtr.Zero;
        }

        /// <summary>
        /// 确保单例
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        private static bool Sing(StartupEventArgs e)
        {
            IntPtr hwnd = HasWindows("个税扣缴端助手");
            if (hwnd != IntPtr.Zero)
            {
                Win32.ShowWindowAsync(hwnd, (int)ShowWindowCommands.Normal);
                Win32.SetForegroundWindow(hwnd);
                return false;
            }
            return true;
        }

        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Log.Write(e);
        }

        private void Current_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            //使用中出现的意想不到的错误，允许继续使用
            CustomMessageBox.Show("程序出现未知错误：" + e.Exception.Message + "，请继续之前操作。", "提示", System.Windows.MessageBoxButton.OK
                , System.Windows.MessageBoxImage.Asterisk);
            // Marking the exception handled keeps the application running after the message box.
            e.Handled = true;
            Log.Write(e);
        }
    }
}
