/*
 * Builds the window's XAML content and subscribes to its own Closed event, whose handler has an
 * empty body. The two public string lists start empty, and nothing here fills or reads them.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Management;
using System.Windows;

namespace TaxBrowser
{
    /// <summary>
    /// CollectionWindow.xaml 的交互逻辑
    /// </summary>
    public partial class CollectionWindow : Window
    {        
        #region 变量
        public List<string> FolderList = new List<string>();//当前文件夹的文件夹列表
        public List<string> LinkList = new List<string>();//当前文件夹的链接列表
        private bool IsSelect = false;
        #endregion

        #region 初始化
        public CollectionWindow() {
            
            InitializeComponent();
            this.Closed += CollectionWindow_Closed;
        }
        #endregion

        private void CollectionWindow_Closed(object sender, EventArgs e) {
        }
    }
}
