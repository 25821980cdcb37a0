/*
 * Dialog that takes a URL and hands it to the main window's DoDownload. Both buttons hide the
 * dialog. Download reads TxtUrl.Text on the UI thread.
 */
using Newtonsoft.Json;
using System;
using System.Windows;
using System.Windows.Controls;
using Tools;

namespace TaxBrowser
{
    /// <summary>
    /// WinNewDownload.xaml 的交互逻辑
    /// </summary>
    public partial class WinNewDownload : Window
    {
        public WinNewDownload()
        {
            InitializeComponent();

        }

        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Hide, not Close, so a WPF window can still be shown again.
            this.Hide();
        }

        private void BtnDownload_Click(object sender, RoutedEventArgs e)
        {
            this.Hide();
            // BeginInvoke runs this off the UI thread, then Dispatcher.Invoke runs DoDownload on
            // the UI thread. The cast needs the main window to be a MainWindow.
            new Action(() => { Application.Current.Dispatcher.Invoke(new Action(() => { ((MainWindow)Application.Current.MainWindow).DoDownload(TxtUrl.Text); })); }).BeginInvoke((o)=> { }, null);
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
  
        }

        private void Window_MouseDown(object sender, RoutedEventArgs e)
        {
           
        }
    }
}
