/*
 * Starts the WPF application by first running an elevation check that can kill this process. It
 * then looks for an existing top-level window titled 历史报表查询; if one is found, it restores and
 * focuses that window and shuts this instance down. Otherwise startup arguments fill the shared
 * static Vars settings (user id, color and a hex-encoded UTF-8 list), with defaults when arguments
 * are missing. Next it registers two OCX controls from the CellCtrl folder under the base
 * directory, writing the COM registry keys directly if the class is still unregistered. Unhandled
 * exceptions from the dispatcher and the AppDomain are only logged.
 */
using SOLMEREN.Tools;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Security.Principal;
using System.Text;
using System.Windows;
using System.Windows.Threading;
using Application = System.Windows.Application;

namespace ReportHistoryQuery
{
    /// <summary>
    /// App.xaml 的交互逻辑
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            // Failures in the argument, elevation or running-instance checks are logged, and
            // startup continues past the catch.
            try
            {
                if (e.Args.Length < 1)
                {
                    Application.Current.Shutdown();
                }

                // If Funs.UseAdmin returns false, the current process is killed at once, so
                // nothing below runs.
                CheckAdmin(e);

                // Sing returns false when a matching window already exists, and this instance then
                // shuts down before any Vars are set.
                if (!Sing(e))
                {
                    Application.Current.Shutdown();

                    return;
                }

            }
            catch (Exception ex)
            {
                Log.Write(ex);
            }
            // With arguments "u1 蓝色", UserId becomes "u1" and Color becomes "蓝色"; with fewer than
            // two arguments, UserId is empty and Color falls back to "红色".
            Vars.UserId = e.Args.Length > 1 ? e.Args[0] : "";
            Vars.Color = e.Args.Length > 1 ? e.Args[1] : "红色";
            List<Nsrxx> noNsrxx = new List<Nsrxx>();
            // The third argument is hex text decoded to bytes and read as UTF-8; without it, an
            // empty Nsrxx list is serialized, so NsrxxList is assigned in either case.
            Vars.NsrxxList = e.Args.Length > 2 ? Encoding.UTF8.GetString(Safe.FromHex(e.Args[2])) : JSON.ToJSON(noNsrxx);
            // Registration runs on every startup, and its errors are logged inside it without
            // stopping startup.
            RegeditHuaBiao();
            this.DispatcherUnhandledException += Current_DispatcherUnhandledException;
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
            base.OnStartup(e);
        }
        /// <summary>
        /// 修复华表控件
        /// </summary>
        public void RegeditHuaBiao()
        {
            try
            {
                // Both control paths are resolved against the application's base directory, not
                // the current working directory.
                string nowPath = System.AppDomain.CurrentDomain.BaseDirectory;

                Win32DllWrap.Registe(Path.Combine(nowPath, "CellCtrl\\CellCtrl5.ocx"));
                Win32DllWrap.Registe(Path.Combine(nowPath, "CellCtrl\\YRWXls.ocx"));
                // The registry fallback runs after both Registe calls and only writes when the
                // class key is still missing.
                reFixHuaBiao(nowPath);
            }
            catch (Exception ex)
            {
                Log.Write(ex);
            }
        }

        /// <summary>
        /// 通过注册表注册
        /// </summary>
        /// <param name="path"></param>
        private static void reFixHuaBiao(string path)
        {
            string dllpath = Path.Combine(path, "CellCtrl\\CellCtrl5.ocx");
            string ocxUID = "01e85c96-0576-423c-aa35-4de078412088";
            // The InprocServer32 key under the control's CLSID marks it as registered; if that key
            // exists, nothing is written.
            RegistryKey reg = Registry.ClassesRoot.OpenSubKey(string.Format("CLSID\\{{{0}}}\\InprocServer32", ocxUID));
            if (reg == null)
            {
                Log.Write("start 通过写注册表注册华表");
                // Builds the CLSID entry with subkeys for the server path, threading model,
                // status, ProgID, toolbox bitmap, type library and version.
                RegistryKey comreg = Registry.ClassesRoot.CreateSubKey(string.Format("CLSID\\{{{0}}}", ocxUID));
                comreg.SetValue(null, "Cell50Control(U)");
                RegistryKey subKey = comreg.CreateSubKey("Control");
                subKey.SetValue(null, "");

                subKey = comreg.CreateSubKey("InprocServer32");
                subKey.SetValue(null, dllpath);
                subKey.SetValue("ThreadingModel", "Apartment");

                subKey = comreg.CreateSubKey("MiscStatus");
                subKey.SetValue(null, "0");
                subKey = subKey.CreateSubKey("1");
                subKey.SetValue(null, "131473");

                subKey = comreg.CreateSubKey("ProgID");
                subKey.SetValue(null, "Cell.Cell50Ctrl.1");

                subKey = comreg.CreateSubKey("ToolboxBitmap32");
                subKey.SetValue(null, dllpath);

                subKey = comreg.CreateSubKey("TypeLib");
                subKey.SetValue(null, "{7802D41A-28B0-43C4-95EA-17B7E32337D1}");

                subKey = comreg.CreateSubKey("Version");
                subKey.SetValue(null, "1.0");

                comreg.Flush();

                // The ProgID key points back to the same CLSID written above, spelled in upper
                // case with braces.
                comreg = Registry.ClassesRoot.CreateSubKey("Cell.Cell50Ctrl.1");
                comreg.SetValue(null, "Cell50Control(U)");
                comreg = comreg.CreateSubKey("CLSID");
                comreg.SetValue(null, "{01E85C96-0576-423C-AA35-4DE078412088}");

                comreg.Flush();
                Log.Write("end 通过写注册表注册华表");
            }
        }

        /// <summary>
        /// 检测管理员权限是否运行，如果不是管理员权限则重新以管理员身份运行
        /// </summary>
        /// <param name="e"></param>
        private static void CheckAdmin(StartupEventArgs e)
        {
            if (!Funs.UseAdmin(e.Args, System.Windows.Forms.Application.ExecutablePath))
            {
                Process proc = Process.GetCurrentProcess();
                proc.Kill();
            }
        }

        /// <summary>
        /// Walks the desktop's top-level windows and returns the first whose trimmed title exactly
        /// equals WindowTitle, or IntPtr.Zero if none matches; each title is read into a
        /// 1000-character buffer.
        /// </summary>
        public static IntPtr HasWindows(string WindowTitle)
        {
            IntPtr ParenthWnd = Win32.GetDesktopWindow(); ;
            IntPtr hWnd = Win32.GetWindow(ParenthWnd, GetWindowCmd.GW_CHILD);
            while (hWnd != IntPtr.Zero)
            {
                StringBuilder builder = new StringBuilder(1000);
                Win32.GetWindowText(hWnd, builder, 1000);

                if (builder.ToString().Trim() == WindowTitle)
                {
                    return hWnd;
                }

                // The handle advances after its title is read, so the loop compares the first
                // window and then its siblings in z-order.
                hWnd = Win32.GetWindow(hWnd, GetWindowCmd.GW_HWNDNEXT);
            }
            return IntPtr.Zero;
        }
        private static bool Sing(StartupEventArgs e)
        {
            // GetFileNameWithoutExtension leaves this title unchanged, since it holds no path
            // separator or extension.
            IntPtr findPtr = HasWindows(Path.GetFileNameWithoutExtension("历史报表查询"));
            if (findPtr != IntPtr.Zero)
            {
                // Restores the found window to normal size and brings it to the foreground so the
                // user sees the instance already running.
                Win32.ShowWindowAsync(findPtr, (int)ShowWindowCommands.Normal);
                Win32.SetForegroundWindow(findPtr);
                return false;
            }
            return true;
        }

        /// <summary>
        /// This handler only logs, because AppDomain unhandled-exception events offer no way to
        /// mark the exception handled.
        /// </summary>
        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Log.Write(e);
        }

        private void Current_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            // Marking the exception handled keeps the application running after the exception is
            // logged.
            e.Handled = true;
            Log.Write(e);
        }
    }
}
