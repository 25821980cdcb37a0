/*
 * Builds the browser settings page and links a category list to a scrolling stack of Border
 * panels. The constructor fills nine categories, binds them to the list, checks whether this
 * program is the default browser and shows every panel. A search collapses the panels whose titles
 * do not contain the keyword, and on the first match it appends three tool controls below them.
 * Selecting a category scrolls to its Border. Both search and selection assume that the i-th
 * Border child of ItemPanelList belongs to the i-th category.
 */
using HandyControl.Data;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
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
        /// Category i is tied by position to the i-th Border in ItemPanelList, so adding or
        /// reordering entries here needs the same change in the XAML.
        /// </summary>
        public List<SettingItemDataModel> SettingItemDataList = new List<SettingItemDataModel>();

        /// <summary>
        /// Replaced by each search with a flat list of the matched titles; only its count is read,
        /// to choose the no-match message.
        /// </summary>
        public List<PanelDataModel> SearchSettingItemDataList = new List<PanelDataModel>();
        public SetSideBar setSideBar;
        public SetEtax setEtax;
        public SetTaxConsultant setTaxConsultant;
        public SettingBrowser()
        {
            InitializeComponent();
            TitleDockPanel.Background = Foreground_Tools.GetToolBarColor(255, 25);
            HiddenTextBox.Focus();
            // The three tool controls are built here with no parent, so they are not shown until a
            // search with a match adds them to ItemPanelList.
            setSideBar = new SetSideBar((ConfigModel)Utility.ReadIni(Utility.AppSetupConfigPath, typeof(ConfigModel)));
            setEtax = new SetEtax((ConfigModel)Utility.ReadIni(Utility.AppSetupConfigPath, typeof(ConfigModel)));
            setTaxConsultant = new SetTaxConsultant((ConfigModel)Utility.ReadIni(Utility.AppSetupConfigPath, typeof(ConfigModel)));

            // Index is 1-based and is the list's SelectedValuePath, while the scroll handler works
            // from the 0-based SelectedIndex instead.
            SettingItemDataList.Add(new SettingItemDataModel(){ Index = 1, Name ="开机自启", DataList = new List<PanelDataModel> { new PanelDataModel() {IsVisible = Visibility.Visible, Name = "开机自启" } } });
            SettingItemDataList.Add(new SettingItemDataModel(){ Index = 2, Name ="启动", DataList = new List<PanelDataModel> { new PanelDataModel() {IsVisible = Visibility.Visible, Name = "启动" } } });
            // This category has two titles, so the keyword "搜索" yields two search entries but
            // still only one visible panel.
            SettingItemDataList.Add(new SettingItemDataModel(){ Index = 3, Name ="搜索引擎", DataList = new List<PanelDataModel> { new PanelDataModel() {IsVisible = Visibility.Visible, Name = "搜索引擎" }, new PanelDataModel() {IsVisible = Visibility.Visible, Name = "搜索默认值："} } });
            SettingItemDataList.Add(new SettingItemDataModel(){ Index = 4, Name ="默认浏览器", DataList = new List<PanelDataModel> { new PanelDataModel() {IsVisible = Visibility.Visible, Name = "默认浏览器" } } });
            SettingItemDataList.Add(new SettingItemDataModel(){ Index = 5, Name ="下载设置", DataList = new List<PanelDataModel> { new PanelDataModel() {IsVisible = Visibility.Visible, Name = "下载设置" } } });
            SettingItemDataList.Add(new SettingItemDataModel(){ Index = 6, Name ="地址栏", DataList = new List<PanelDataModel> { new PanelDataModel() {IsVisible = Visibility.Visible, Name = "地址栏" } } });
            SettingItemDataList.Add(new SettingItemDataModel(){ Index = 7, Name ="工具", DataList = new List<PanelDataModel> { new PanelDataModel() {IsVisible = Visibility.Visible, Name = "工具" } } });
            SettingItemDataList.Add(new SettingItemDataModel(){ Index = 8, Name ="标签页", DataList = new List<PanelDataModel> { new PanelDataModel() {IsVisible = Visibility.Visible, Name = "标签页" } } });
            SettingItemDataList.Add(new SettingItemDataModel(){ Index = 9, Name ="系统设置", DataList = new List<PanelDataModel> { new PanelDataModel() {IsVisible = Visibility.Visible, Name = "系统设置" } } });

            SettingItemList.ItemsSource = SettingItemDataList;
            SettingItemList.DisplayMemberPath = "Name";
            SettingItemList.SelectedValuePath = "Index";
            SettingItemList.SelectedIndex = 0;
            // This runs a blocking cmd query while the control is being constructed, which delays
            // construction until reg exits.
            DisplayBtnSetDefaultBrowser();
            DisplayPanelList();
        }
        /// <summary>
        /// 显示所有设置项
        /// </summary>
        private void DisplayPanelList()
        {
            // Restores the unfiltered view: all nine panels are shown and any no-match message is
            // hidden.
            SelfStartingPanel.Visibility = Visibility.Visible;
            StartupPanel.Visibility = Visibility.Visible;
            SearchEnginesPanel.Visibility = Visibility.Visible;
            DefaultBrowserPanel.Visibility = Visibility.Visible;
            DownloadSettingsPanel.Visibility = Visibility.Visible;
            AddressPanel.Visibility = Visibility.Visible;
            ToolsPanel.Visibility = Visibility.Visible;
            LabelPanel.Visibility = Visibility.Visible;
            CloseTabPanel.Visibility = Visibility.Visible;
            SearchMsg.Visibility = Visibility.Hidden;
        }
        /// <summary>
        /// 显示设置为默认浏览器按钮
        /// </summary>
        private void DisplayBtnSetDefaultBrowser()
        {
            ProcessStartInfo processStartInfo = new ProcessStartInfo();
            // Decodes the console output of reg as GBK so that the Chinese "(默认)" label checked
            // below can be matched.
            processStartInfo.StandardOutputEncoding = Encoding.GetEncoding("GBK");
            processStartInfo.FileName = "cmd.exe";
            processStartInfo.UseShellExecute = false; // 必须设置为 false 否则控制台无窗口
            processStartInfo.CreateNoWindow = true;// 不显示程序窗口

            // 查询默认浏览器
            processStartInfo.Arguments = @"/c reg query ""HKEY_CLASSES_ROOT\http\shell\open\command""";
            Process process = Process.Start(processStartInfo);
            process.WaitForExit();
            string msg = process.StandardOutput.ReadToEnd();

            // Output without the "(默认)" label is treated as having no default browser.
            if (msg.IndexOf("(默认)") != -1)
            {
                // Example: output ending in "C:\Apps\TaxBrowser.exe" -- "%1" is cut after the
                // first ".exe" and then after the last backslash, which leaves "TaxBrowser.exe".
                int fileFlagNum = msg.IndexOf(".exe");
                string Parentbrowser = msg.Substring(0, fileFlagNum + 4).Substring(msg.Substring(0, fileFlagNum + 4).LastIndexOf("\\") + 1);
                // The comparison is exact and case-sensitive, so a differently cased file name
                // counts as another browser.
                if (Parentbrowser == "TaxBrowser.exe")
                {
                    TextBMsgSetDefaultBrowser.Text = PrivaRa.Successful.GetDescription() + "设置成功！";
                    BtnSetDefaultBrowser.Visibility = Visibility.Hidden;
                }
                else
                {
                    // The button stays visible so that SetDefaultBrowser_Click can run the
                    // elevated script, which calls this check again after the script exits.
                    TextBMsgSetDefaultBrowser.Text = PrivaRa.Information.GetDescription() + "不是默认浏览器，点击图标进行修改";
                    BtnSetDefaultBrowser.Visibility = Visibility.Visible;
                }
            }
            else
            {
                TextBMsgSetDefaultBrowser.Text = PrivaRa.Information.GetDescription() + "没有默认浏览器，点击图标进行设置";
                BtnSetDefaultBrowser.Visibility = Visibility.Visible;
            }
        }
        private void KeywordSearchBar_TextChanged(object sender, TextChangedEventArgs e)
        {

        }
        /// <summary>
        /// 鼠标离开输入框
        /// </summary>
        private void KeywordSearchBar_MouseLeave(object sender, RoutedEventArgs e)
        {
            // Moves focus off the search bar as soon as the mouse leaves it, the same way the
            // constructor starts with focus away from it.
            HiddenTextBox.Focus();
        }
        /// <summary>
        /// 搜索设置项
        /// </summary>
        private void KeywordSearchBar_SearchStarted(object sender, FunctionEventArgs<string> e)
        {
            string KeyWord = e.Info;
            SearchHintPanel(KeyWord);
        }
        /// <summary>
        /// 搜索面板
        /// </summary>
        /// <param name="KeyWord"></param>
        private void SearchHintPanel(string KeyWord)
        {
            // Hidden first so that a message left by an earlier failed search does not stay on
            // screen.
            SearchMsg.Visibility = Visibility.Hidden;
            List<PanelDataModel> list = new List<PanelDataModel>();
            foreach (var item in SettingItemDataList)
            {
                // string.Contains is ordinal and case-sensitive. An empty keyword matches every
                // title, so every panel shows again.
                List<string> names = item.DataList.Select(d=>d.Name).Where(s => s.Contains(KeyWord)).ToList();
                if(names.Count > 0)
                {
                    foreach (var name in names)
                    {
                        list.Add(new PanelDataModel() { IsVisible = Visibility.Visible, Name = name });
                    }
                }
            }
            SearchSettingItemDataList = list;
            // Each category's panel (the Borders, in the list's order) stays only when one of its
            // titles matched.
            var panels = ItemPanelList.Children.OfType<Border>().ToList();
            for (int i = 0; i < SettingItemDataList.Count; i++)
            {
                // Requires at least as many Border children as categories, or the index runs past
                // the end of panels.
                panels[i].Visibility = SettingItemDataList[i].DataList.Any(d => d.Name.Contains(KeyWord)) ? Visibility.Visible : Visibility.Collapsed;
            }
            // When nothing matches, all Borders are collapsed and the keyword is echoed. Tool
            // controls added by an earlier search stay in place.
            if (SearchSettingItemDataList.Count == 0)
            {
                SearchMsg.Visibility = Visibility.Visible;
                ((TextBlock)((StackPanel)SearchMsg.Child).Children[0]).Text = $"搜索没有匹配\"{KeyWord}\"的项";
                KeywordSearchBar.Focus();
                return;
            }
            // On a match, the three tool controls are shown below the matched panels, added on
            // the first search only.
            if (setSideBar != null && setSideBar.Parent == null)
            {
                ItemPanelList.Children.Add(setSideBar);
            }
            if (setEtax != null && setEtax.Parent == null)
            {
                ItemPanelList.Children.Add(setEtax);
            }
            if (setTaxConsultant != null && setTaxConsultant.Parent == null)
            {
                ItemPanelList.Children.Add(setTaxConsultant);
            }
        }

        /// <summary>
        /// 单击设置分类
        /// </summary>
        private void SettingItemListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only Border children count, so the appended tool controls (unless they are Borders
            // themselves) do not shift the category positions.
            var stackPanels = ItemPanelList
            .Children
            .Cast<DependencyObject>()
            .Where(dependencyObject => dependencyObject is Border)
            .ToList();
            int num = -1;
            // Maps SelectedIndex 0–9 to itself. Any other value, such as -1 when nothing is
            // selected, leaves num at -1. With nine items, only 0–8 can come from the list.
            switch (SettingItemList.SelectedIndex)
            {
                case 0:
                    num = 0;
                    break;
                case 1:
                    num = 1;
                    break;
                case 2:
                    num = 2;
                    break;
                case 3:
                    num = 3;
                    break;
                case 4:
                    num = 4;
                    break;
                case 5:
                    num = 5;
                    break;
                case 6:
                    num = 6;
                    break;
                case 7:
                    num = 7;
                    break;
                case 8:
                    num = 8;
                    break;
                case 9:
                    num = 9;
                    break;
            }
            // Skips scrolling when nothing is selected or when there are fewer Borders than the
            // selected position.
            if (num < 0 || num >= stackPanels.Count)
            {
                return;
            }
            Border border = (Border)stackPanels[num];
            // Assumes ItemPanelList is the direct content of a ScrollViewer. Any other parent
            // makes this cast throw.
            ScrollViewer parentScrollViewer = (ScrollViewer)ItemPanelList.Parent;
            // 计算目标偏移量
            double offset = border.TranslatePoint(new Point(0, 0), ItemPanelList).Y;
            // 滚动到指定位置
            parentScrollViewer.ScrollToVerticalOffset(offset);
        }
    }
}
