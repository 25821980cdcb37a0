using System;
using System.Windows;
using TaxBrowser.Forms.FormContent;
using Tools;

namespace TaxBrowser.Controls
{
    /// <summary>
    /// SettingBrowser.xaml 的交互逻辑
    /// </summary>
    public partial class SettingBrowser
    {
        /// <summary>
        /// 设置为默认浏览器
        /// </summary>
        private void SetDefaultBrowser_Click(object sender, RoutedEventArgs e)
        {
            // The batch file is expected under data\ next to the executable; Process.Start fails
            // if it is absent.
            string filePath = System.AppDomain.CurrentDomain.BaseDirectory + "data\\TaxBrowserConfig.bat";
            System.Diagnostics.ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo(filePath);
            psi.UseShellExecute = true;
            // runas needs UseShellExecute true and shows the elevation prompt; declining it makes
            // Process.Start throw, and nothing is changed.
            psi.Verb = "runas";
            System.Diagnostics.Process proc;
            try
            {
                proc = System.Diagnostics.Process.Start(psi);
            }
            catch (System.ComponentModel.Win32Exception)
            {
                return;
            }
            // Blocks the UI thread until the script exits so the recheck below sees the new
            // registry value.
            proc.WaitForExit();
            DisplayBtnSetDefaultBrowser();
        }
    }
}
