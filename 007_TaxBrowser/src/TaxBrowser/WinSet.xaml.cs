/*
 * Settings window. Its constructor only loads the XAML layout, and its Loaded and Ch_AutoType
 * click handlers have empty bodies.
 */
using System.Windows;
using System.Windows.Controls;
using Tools;

namespace TaxBrowser
{
    /// <summary>
    /// WinSet.xaml 
    /// </summary>
    public partial class WinSet : Window
    {
        public WinSet()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {

        }

        private void Ch_AutoType_Click(object sender, RoutedEventArgs e)
        {

        }
    }
}
