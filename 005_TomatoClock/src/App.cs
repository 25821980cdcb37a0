using SOLMEREN.Tools;
using System;
using System.Text;
using System.Windows;
using System.Windows.Forms;

namespace TomatoClock {
    public partial class App : System.Windows.Application {

        protected override void OnStartup(StartupEventArgs e) {
            try {
                if (e.Args.Length < 1) {
                    System.Windows.Application.Current.Shutdown();
                    return;
                }

                CheckAdmin(e);


                if (!Sing(e)) {
                    System.Windows.Application.Current.Shutdown();
                    return;
                }
            }
            catch (Exception ex) {

                SOLMEREN.Tools.Log.Write(ex);
            }

            Vars.UserId = e.Args.Length > 0 ? e.Args[0] : "00000000000000000000000000000000";

            if (e.Args.Length > 0) {
                SOLMEREN.Tools.Log.Write("浏览器传参" + e.Args[0]);
            }


            DispatcherUnhandledException += Current_DispatcherUnhandledException;
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
            base.OnStartup(e);
        }

        static void CheckAdmin(StartupEventArgs e) {
            if (!Funs.UseAdmin(e.Args, System.Windows.Forms.Application.ExecutablePath)) {
                System.Diagnostics.Process.GetCurrentProcess().Kill();
            }



        }

        public static IntPtr HasWindows(string WindowTitle) {
            IntPtr ParenthWnd = new IntPtr(0);
            IntPtr hWnd = new IntPtr(0);
            ParenthWnd = Win32.GetDesktopWindow();
            hWnd = Win32.GetWindow(ParenthWnd, GetWindowCmd.CHILD);
            while (hWnd != IntPtr.Zero) {
                hWnd = Win32.GetWindow(hWnd, GetWindowCmd.HWNDNEXT);
                StringBuilder Title = new StringBuilder(1000);
                // 第2个参数是标题，也就是窗体上面写的字 
                Win32.GetWindowText(hWnd, Title, 1000);
                // 判断当前窗体是不是等于我们写的字 
                if (Title.ToString().Trim() == WindowTitle) {
                    return hWnd;
                }
            }

            return IntPtr.Zero;
        }

        private static bool Sing(StartupEventArgs e) {
            IntPtr Handle = HasWindows("番茄时钟");
            if (Handle != IntPtr.Zero) {
                Win32.ShowWindowAsync(Handle, (int)ShowWindowCommands.Normal);
                Win32.SetForegroundWindow(Handle);
                return false;
            }

            return true;
        }




        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e) {
            Log.Write(e);
        }

        private void Current_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e) {
            e.Handled = true;
            Log.Write(e);
        }
    }

}
