/*
 * Starts the WPF application. It first records in Application.Current.Properties["MODE"] whether a
 * "test" marker file sits beside the executable, then runs the StartInfo initialisation. Only if
 * that initialisation reports success does it register the CellCtrl OCX controls, attach the two
 * unhandled-exception handlers and let WPF continue its normal startup. OCX registration calls the
 * registration helper on both controls and then, if the COM class entry is still missing under
 * HKEY_CLASSES_ROOT, writes the CLSID and ProgID keys directly. Exceptions are written to the log
 * rather than rethrown.
 */
using SOLMEREN.Tools;
using DalraRia;
using Microsoft.Win32;
using System;
using System.IO;
using System.Windows;
using System.Windows.Threading;



namespace PrivaRa
{
    /// <summary>
    /// App.xaml 的交互逻辑
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// If InitApp returns false, base.OnStartup is skipped and neither exception handler is
        /// attached.
        /// </summary>
        protected override void OnStartup(StartupEventArgs e)
        {
            // Test runs first so that MODE is already set when the StartInfo initialisation runs.
            Test(); // 加载环境变量
            if (InitApp(e))  // 程序初始化
            {
                RegeditHuaBiao();
                Application.Current.DispatcherUnhandledException += Current_DispatcherUnhandledException;
                AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
                base.OnStartup(e);
            }
        }

        /// <summary>
        /// Fires for exceptions on any thread; it only logs and cannot stop the runtime from ending
        /// the process.
        /// </summary>
        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            SOLMEREN.Tools.Log.Write(e);
        }

        /// <summary>
        /// 初始化程序
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        private bool InitApp(StartupEventArgs e)
        {
            // InitChrome runs before Init, and the result of Init decides whether startup goes on.
            try
            {
                StartInfo.InitChrome(); // 初始化设置Chrome版本
                if (StartInfo.Init(e))
                    return true;
                return false;
            }
            catch (Exception ex)
            {
                SOLMEREN.Tools.Log.Write(ex);
            }
            return true;
        }

        /// <summary>
        /// 注册华表OCX
        /// </summary>
        public void RegeditHuaBiao()
        {
            // Both OCX files are expected in the CellCtrl folder under the base directory; a
            // failure in any step is logged and startup carries on.
            try
            {
                string path = AppDomain.CurrentDomain.BaseDirectory;
                SOLMEREN.Tools.Win32DllWrap.Registe(Path.Combine(path, @"CellCtrl\CellCtrl5.ocx"));
                SOLMEREN.Tools.Win32DllWrap.Registe(Path.Combine(path, @"CellCtrl\YRWXls.ocx"));
                // Acts as a fallback for CellCtrl5.ocx only, for the case where the helper call
                // left no InprocServer32 entry.
                reFixHuaBiao(path);
            }
            catch (Exception ex)
            {
                SOLMEREN.Tools.Log.Write(ex);
            }
          
        }
        /// <summary>
        /// 通过写注册表注册华表ocx
        /// </summary>
        /// <param name="path"></param>
        static void reFixHuaBiao(string path)
        {
            string huabiaoPath = Path.Combine(path, @"CellCtrl\CellCtrl5.ocx");
            string Cell50Ctrl = "01e85c96-0576-423c-aa35-4de078412088";
        
            // The InprocServer32 subkey serves as the marker: if it opens, nothing is written. Any
            // exception from the writes below propagates to RegeditHuaBiao, which logs it.
            RegistryKey ctrol = Registry.ClassesRoot.OpenSubKey(string.Format(@"CLSID\{{{0}}}\InprocServer32", Cell50Ctrl));
            if (ctrol == null)
            {
                SOLMEREN.Tools.Log.Write("start 通过写注册表注册华表");
                //CLSID
                RegistryKey tmpKey;
                RegistryKey regKey = Registry.ClassesRoot.CreateSubKey(string.Format(@"CLSID\{{{0}}}", Cell50Ctrl));
                regKey.SetValue(null, "Cell50Control(U)");//CLSID\{01E85C96-0576-423C-AA35-4DE078412088}
                tmpKey = regKey.CreateSubKey("Control");//CLSID\{01E85C96-0576-423C-AA35-4DE078412088}\Control
                tmpKey.SetValue(null, "");
                tmpKey = regKey.CreateSubKey("InprocServer32");//CLSID\{01E85C96-0576-423C-AA35-4DE078412088}\InprocServer32
                // Points at the OCX in the current base directory; because this block runs only
                // when the key is missing, moving the install folder leaves this path unchanged.
                tmpKey.SetValue(null, huabiaoPath);
                tmpKey.SetValue("ThreadingModel", "Apartment");
                tmpKey = regKey.CreateSubKey("MiscStatus");//CLSID\{01E85C96-0576-423C-AA35-4DE078412088}\MiscStatus
                tmpKey.SetValue(null, "0");
                // tmpKey is reassigned to MiscStatus\1, so the next value lands one level deeper.
                tmpKey = tmpKey.CreateSubKey("1");
                tmpKey.SetValue(null, "131473");
                tmpKey = regKey.CreateSubKey("ProgID");//CLSID\{01E85C96-0576-423C-AA35-4DE078412088}\ProgID
                tmpKey.SetValue(null, "Cell.Cell50Ctrl.1");
                tmpKey = regKey.CreateSubKey("ToolboxBitmap32");//CLSID\{01E85C96-0576-423C-AA35-4DE078412088}\ToolboxBitmap32
                tmpKey.SetValue(null, huabiaoPath);
                tmpKey = regKey.CreateSubKey("TypeLib");//CLSID\{01E85C96-0576-423C-AA35-4DE078412088}\TypeLib
                tmpKey.SetValue(null, "{7802D41A-28B0-43C4-95EA-17B7E32337D1}");
                tmpKey = regKey.CreateSubKey("Version");//CLSID\{01E85C96-0576-423C-AA35-4DE078412088}\Version
                tmpKey.SetValue(null, "1.0");
                regKey.Flush();

                // The ProgID key maps back to the same CLSID, completing the two-way link with the
                // ProgID subkey written above.
                regKey = Registry.ClassesRoot.CreateSubKey("Cell.Cell50Ctrl.1");//Cell.Cell50Ctrl.1
                regKey.SetValue(null, "Cell50Control(U)");
                regKey = regKey.CreateSubKey("CLSID");//Cell.Cell50Ctrl.1\CLSID
                regKey.SetValue(null, "{01E85C96-0576-423C-AA35-4DE078412088}");
                regKey.Flush();
                SOLMEREN.Tools.Log.Write("end 通过写注册表注册华表");
            }
        
        
        }

        void Current_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            // Setting Handled keeps the application running after the exception is logged, instead
            // of letting WPF shut it down.
            e.Handled = true;
            SOLMEREN.Tools.Log.Write(e.Exception);
        }

        /// <summary>
        /// 判断环境变量是否为测试环境
        /// </summary>
        static void Test()
        {
            // Any exception while probing the file is swallowed, leaving the default ZS mode.
            bool test_or_not = false;
            try
            {
                // 如果存在test文件 说明是 测试模式
                if (File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "test"))) //是测试环境
                {
                    test_or_not = true;
                }
            }
            catch { }
            // Exactly one of TEST or ZS is stored on every startup.
            if (test_or_not)
            {
                Application.Current.Properties["MODE"] = "TEST";
            }
            else
            {
                Application.Current.Properties["MODE"] = "ZS";
            }
        }

        protected override void OnExit(ExitEventArgs e)
        {
            base.OnExit(e);
            try
            {
            }
            catch (Exception ex)
            {
                SOLMEREN.Tools.Log.Write(ex);
            }
        }
        protected override void OnSessionEnding(SessionEndingCancelEventArgs e)
        {
            base.OnSessionEnding(e);
            try
            {
            }
            catch (Exception)
            {
                ;
            }
        }
    }
}
