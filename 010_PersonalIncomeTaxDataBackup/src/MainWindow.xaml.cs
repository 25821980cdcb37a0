/*
 * Backs up and restores, per region, the Data and AppModules\ITSKHD\Data folders of locally
 * installed tax withholding clients. A backup copies both folders into a staging folder, zips it,
 * uploads the zip to cloud storage and records the result in a local database and a web service. A
 * restore downloads a zip, moves the live folders aside and copies the extracted ones in. dicDir
 * maps area codes to install folders; it is filled at startup from the registry and the apps\zrrkj
 * folders. isManual, isAutomatic and isRestore keep operations apart, and background actions
 * update the UI through the Dispatcher.
 */
using ReportHistoryQuery;
using TomatoClock;
using UCSoaClient = DalraRia.SoaClient;
using SOLMEREN;
using SOLMEREN.Tools;
using HandyControl.Controls;
using Microsoft.Win32;
using Newtonsoft.Json;
using SevenZip;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using System.Windows.Interop;
using Application = System.Windows.Application;
using MessageBox = HandyControl.Controls.MessageBox;
using System.Windows.Automation.Peers;
using ICSharpCode.SharpZipLib.Zip;

namespace PersonalIncomeTaxDataBackup
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : BlurWindow
    {
        /// <summary>
        /// Combo box labels whose index maps to the stored interval codes. Indexes 0 to 3 mean 1,
        /// 2, 3 and 6 hours; index 4 turns automatic backup off and is stored as "0".
        /// </summary>
        List<string> BackupTimeInterval;

        /// <summary>
        /// The remark from the backup dialog and its GB2312 hex form. The hex form goes into the
        /// zip file name between underscores, and the plain remark is sent to the web service.
        /// Automatic backups clear both before building the name.
        /// </summary>
        string strRemarkHex = "";
        string strRemark = "";
        /// <summary>
        /// Area code chosen in the backup dialog, used as a dicDir key. strReductionArea holds the
        /// restore dialog's result, which is split on '|' with part 1 used as the area code.
        /// </summary>
        string strSelectedArea = "";
        string strReductionArea = "";

        /// <summary>
        /// Operation flags. The backup button, the restore button, the timer tick and the tray exit
        /// each check them first. They are written from both the UI thread and background actions,
        /// and the success and failure paths of each operation set them back to false.
        /// </summary>
        bool isManual = false;
        bool isAutomatic = false;
        bool isRestore = false;

        /// <summary>
        /// In this file only the log line in uploadFile reads it; the progress lambda there has its
        /// own id parameter.
        /// </summary>
        public int id = -1;
        /// <summary>
        /// Copy of the lastBackupTime setting, refreshed by SetLastBackupTime.
        /// </summary>
        string LastBackupTime = "";
        /// <summary>
        /// Cloud folder name. Every upload, listing, download and delete builds its path as "/" +
        /// UserID + "/" + file name. The constructor sets it from Vars.UserId.
        /// </summary>
        string UserID = "";

        /// <summary>
        /// Tray icon created by initialTray. It is disposed before each Environment.Exit call so
        /// the icon does not stay in the notification area after the process ends.
        /// </summary>
        System.Windows.Forms.NotifyIcon notifyIcon = null;

        /// <summary>
        /// Bound to BackupDataGrid, CloudBackupDataGrid and LogDataGrid. Queries clear and refill
        /// these same instances, so a grid that is already bound also empties when a query returns
        /// no rows.
        /// </summary>
        ObservableCollection<BackupDataMode> BackupDataList = new ObservableCollection<BackupDataMode>();
        ObservableCollection<BackupDataMode> CloudBackupDataList = new ObservableCollection<BackupDataMode>();
        ObservableCollection<LogDataMode> LogDataList = new ObservableCollection<LogDataMode>();
        /// <summary>
        /// Distinct computer names, remarks and area names parsed from cloud file names. Each list
        /// ends with the "全部" entry, which turns that filter off.
        /// </summary>
        ObservableCollection<string> ComputerList = new ObservableCollection<string>();
        ObservableCollection<string> RemarkList = new ObservableCollection<string>();
        ObservableCollection<string> AreaList = new ObservableCollection<string>();

        /// <summary>
        /// Automatic backup timer. A DispatcherTimer raises Tick on the UI thread, and
        /// disTimer_Tick moves the copying, zipping and uploading onto a background action.
        /// </summary>
        DispatcherTimer disTimer = new DispatcherTimer();

        /// <summary>
        /// Maps an area code to its install folder, the folder that holds Data and
        /// AppModules\ITSKHD\Data. dicArea maps the same codes to names from areaNames and is
        /// passed to the backup and restore dialogs.
        /// </summary>
        Dictionary<string, string> dicDir = new Dictionary<string, string>();
        Dictionary<string, string> dicArea = new Dictionary<string, string>();

        /// <summary>
        /// Snapshot of dicDir taken at the end of initialDir; the timer tick iterates this list
        /// rather than the dictionary.
        /// </summary>
        List<KeyValuePair<string, string>> dirList = new List<KeyValuePair<string, string>>();

        /// <summary>
        /// Area code of the region button last clicked. It stays empty until a region is chosen,
        /// and BtnPITLogin_Click requires it.
        /// </summary>
        string strStartUpRegion = "";

        /// <summary>
        /// Maps a four-digit area code to its display name. Province codes end in 00; the other
        /// codes name a single city. The same codes appear in zip names, dicDir keys and the
        /// DataContext of the region buttons.
        /// </summary>
        Dictionary<string, string> areaNames = new Dictionary<string, string> {
                {"1100", "北京市" },
                {"1200","天津市" },
                {"1300","河北省" },
                {"1400","山西省" },
                {"1500","内蒙古自治区" },
                {"2100","辽宁省" },
                {"2102","辽宁省大连市" },
                {"2200","吉林省" },
                {"2300","黑龙江省" },
                {"3100","上海市" },
                {"3200","江苏省" },
                {"3300","浙江省" },
                {"3302","浙江省宁波市" },
                {"3400","安徽省" },
                {"3500","福建省" },
                {"3502","福建省厦门市" },
                {"3600","江西省" },
                {"3700","山东省" },
                {"3702","山东省青岛市" },
                {"4100","河南省" },
                {"4200","湖北省" },
                {"4300","湖南省" },
                {"4400","广东省" },
                {"4403","广东省深圳市" },
                {"4500","广西壮族自治区" },
                {"4600","海南省" },
                {"5000","重庆市" },
                {"5100","四川省" },
                {"5200","贵州省" },
                {"5300","云南省" },
                {"5400","西藏自治区" },
                {"6100","陕西省" },
                {"6200","甘肃省" },
                {"6300","青海省" },
                {"6400","宁夏回族自治区" },
                {"6500","新疆维吾尔自治区" },
                };

        /// <summary>
        /// The order of steps matters. initialTray runs before the TaxDirectorys check because that
        /// exit path disposes notifyIcon. initialDir must fill dicDir before initialBtnStyle styles
        /// the region buttons from it.
        /// </summary>
        public MainWindow()
        {
            Start.Init();
            InitializeComponent();
            initialData();

            initialTray();

            // Vars.TaxDirectorys is the base folder for apps\zrrkj, 7z.dll and the updater, and
            // GetZrrkjPaths needs it below. Without it the app shows an error and exits at once.
            if (string.IsNullOrEmpty(Vars.TaxDirectorys))
            {
                Log.Write("TaxDirectorys为空");
                CustomMessageBox.Show("未获取到浏览器路径数据。", "提示", MessageBoxButton.OK, MessageBoxImage.Error);
                notifyIcon.Dispose();
                System.Environment.Exit(0);
            }

            // GetZrrkjPaths returns "code|path" pairs joined by ';', and initialDir splits them
            // into dicDir, dicArea and dirList.
            initialDir(GetZrrkjPaths());

            initialBtnStyle();

            // Overwrites any TaxDirectory value that initialData read from the registry, so after
            // construction this setting holds Vars.TaxDirectorys.
            AppInfo.Set("TaxDirectory", Vars.TaxDirectorys);
            // Minimizing hides the window completely; show_Click and a double-click on the tray
            // icon bring it back.
            this.StateChanged += new System.EventHandler(MainWindow_StateChanged1);
            UserID = Vars.UserId;
            ChangeSkinColor(Vars.Color);
        }

        /// <summary>
        /// Hiding on minimize removes the window from view and the taskbar, so the tray icon
        /// becomes the way back in.
        /// </summary>
        private void MainWindow_StateChanged1(object sender, EventArgs e)
        {
            if (this.WindowState == System.Windows.WindowState.Minimized)
            {
                this.Visibility = Visibility.Hidden;
            }
            else
            {
                this.Visibility = Visibility.Visible;
            }
        }

        private void initialTray()
        {
            // The tray menu is how the user quits: "退出" runs exit_Click, while Close_Click only
            // minimizes to the tray. "显示主窗口" and a double-click both restore the window.
            notifyIcon = new System.Windows.Forms.NotifyIcon();
            notifyIcon.BalloonTipText = "个税扣缴端助手运行中...";
            notifyIcon.Text = "个税扣缴端助手";
            notifyIcon.Visible = true;
            //获得图标
            notifyIcon.Icon = PersonalIncomeTaxDataBackup.Properties.Resources.logo;
            notifyIcon.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(notifyIcon_MouseClick);
            //创建菜单
            System.Windows.Forms.MenuItem exit = new System.Windows.Forms.MenuItem("退出");
            exit.Click += new System.EventHandler(exit_Click);
            System.Windows.Forms.MenuItem show = new System.Windows.Forms.MenuItem("显示主窗口");
            show.Click += new System.EventHandler(show_Click);
            System.Windows.Forms.MenuItem[] childen = new System.Windows.Forms.MenuItem[] { show, exit };
            notifyIcon.ContextMenu = new System.Windows.Forms.ContextMenu(childen);
        }
        private void show_Click(object sender, EventArgs e)
        {
            // ShowInTaskbar is set back to true because Close_Click turned it off. Show, then
            // Normal, then Activate brings a hidden, minimized window to the front.
            ShowInTaskbar = true;
            this.Show();
            this.WindowState = System.Windows.WindowState.Normal;
            this.Activate();
        }
        //双击显示主窗口
        private void notifyIcon_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Same restore sequence as show_Click, reached by double-clicking the tray icon.
            ShowInTaskbar = true;
            this.Show();
            this.WindowState = System.Windows.WindowState.Normal;
            this.Activate();
        }
        //添加状态改变时触发的事件
        private void SysTray_StateChanged(object sender, EventArgs e)
        {
            if (this.WindowState == System.Windows.WindowState.Minimized)
            {
                this.Visibility = Visibility.Hidden;
            }
            else
            {
                this.Visibility = Visibility.Visible;
            }
        }

        //退出系统显示框
        private void exit_Click(object sender, EventArgs e)
        {
            // Refuses to quit while a backup, a restore or a client install is running
            // (SimplePLoading visible during an install). Environment.Exit would end the
            // background actions doing that work part-way through.
            if (isAutomatic || isManual)
                CustomMessageBox.Show("正在备份数据，请稍后再关闭", "提示", MessageBoxButton.OK, MessageBoxImage.Information);
            else if (isRestore)
                CustomMessageBox.Show("正在还原数据，请稍后再关闭", "提示", MessageBoxButton.OK, MessageBoxImage.Information);
            else if (SimplePLoading.Visibility == Visibility.Visible)
                CustomMessageBox.Show("正在安装加载自然人扣缴客户端，请稍后再关闭", "提示", MessageBoxButton.OK, MessageBoxImage.Information);
            else
            {
                // Only an explicit OK exits; the icon is disposed first so it disappears from the
                // tray.
                if (CustomMessageBox.Show("确定退出吗?", "提示", MessageBoxButton.OKCancel, MessageBoxImage.Information) == MessageBoxResult.OK)
                {
                    notifyIcon.Dispose();
                    System.Environment.Exit(0);
                }
            }
        }

        //添加最小化时触发的事件
        //本例中是隐藏主窗口
        private void MainWindow_StateChanged(object sender, EventArgs e)
        {
            if (this.WindowState == System.Windows.WindowState.Minimized)
            {
                this.Visibility = Visibility.Hidden;
            }
        }

        private void Move(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Lets the borderless window be dragged with the left mouse button; marking the event
            // handled stops it from reaching other handlers.
            if (e.LeftButton == System.Windows.Input.MouseButtonState.Pressed)
            {
                DragMove();
                e.Handled = true;
            }
        }

        private void ChangeSkinColor(string color)
        {
            // An empty skin name falls back to "红色", and the name is saved as the skin setting.
            // Any name the switch does not list, including "青色", picks Skins.Qing.
            if (string.IsNullOrEmpty(color))
            {
                color = "红色";
            }
            Dictionary<string, System.Windows.Media.Color> AllColorList = new Dictionary<string, System.Windows.Media.Color>
            {
                { "灰色", System.Windows.Media.Color.FromRgb(0xDF, 0xE1, 0xE6) },
                { "青色", System.Windows.Media.Color.FromRgb(0x47, 0xC0, 0xEB) },
                { "红色", System.Windows.Media.Color.FromRgb(0xFF, 0x40, 0x40) },
                { "绿色", System.Windows.Media.Color.FromRgb(0x3E, 0xD0, 0xAD) },
                { "黄色", System.Windows.Media.Color.FromRgb(0xFF, 0xCF, 0x48) },
                { "紫色", System.Windows.Media.Color.FromRgb(0xC6, 0x53, 0xFF) }
            };
            AppInfo.Set("skin", color);
            Dictionary<string, System.Windows.Media.Color> dic;
            switch (color.ToString())
            {
                case "灰色": dic = Skins.Hui; break;
                case "红色": dic = Skins.Hong; break;
                case "绿色": dic = Skins.Lv; break;
                case "黄色": dic = Skins.Huang; break;
                case "紫色": dic = Skins.Zi; break;
                default: dic = Skins.Qing; break;
            }
            // Each key of the chosen palette replaces an application-level resource with a new
            // SolidColorBrush, so elements that look those keys up dynamically repaint without a
            // restart.
            foreach (KeyValuePair<string, System.Windows.Media.Color> pair in dic)
            {
                Application.Current.Resources[pair.Key] = new
                SolidColorBrush(pair.Value);
            }
        }

        //初始化数据
        private void SetLastBackupTime()
        {
            // Shows the lastBackupTime setting, which every successful backup writes; a missing or
            // empty setting clears the label.
            if (AppInfo.Get("lastBackupTime") != null && AppInfo.Get("lastBackupTime") != "")
            {
                LastBackupTime = AppInfo.Get("lastBackupTime");
                TextBLastBackupTime.Text = "上次备份时间：" + LastBackupTime;
            }
            else
            {
                TextBLastBackupTime.Text = "";
            }
        }
        private void initialData()
        {
            //设置备份时间段
            BackupDateStart.SelectedDate = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            ReductionDateStart.SelectedDate = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            LogDateStart.SelectedDate = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);

            //初始化设置备份时间间隔为一小时
            if (AppInfo.Get("backupTimeInterval") == null || AppInfo.Get("backupTimeInterval") == "")
            {
                // The first run gets the code "1", a one-hour interval, so the mapping below
                // always has a stored value to read.
                AppInfo.Set("backupTimeInterval", "1");
            }

            //获取并设置上次备份时间
            SetLastBackupTime();

            //初始化个税代扣代缴安装目录路径
            if (AppInfo.Get("TaxDirectory") == null || AppInfo.Get("TaxDirectory") == "")
            {
                // GetTaxDirectory scans the uninstall registry keys for the client; the
                // constructor later overwrites this setting with Vars.TaxDirectorys.
                String dataBaseDir = GetTaxDirectory();
                AppInfo.Set("TaxDirectory", dataBaseDir);
            }

            //初始化备份时间间隔下拉菜单数据
            var backupTimeIntervalValue = AppInfo.Get("backupTimeInterval");
            BackupTimeInterval = new List<string>();
            BackupTimeInterval.Add("一个小时");
            BackupTimeInterval.Add("两个小时");
            BackupTimeInterval.Add("三个小时");
            BackupTimeInterval.Add("六个小时");
            BackupTimeInterval.Add("不自动备份");
            BackupTimeInterval.ForEach(item => this.cmboxBackupTimeInterval.Items.Add(item));

            //按保存的备份间隔设置下拉列表默认值
            if (backupTimeIntervalValue.Equals("0"))
            {
                // Stored codes map to combo indexes. "0" selects index 4 and stops the timer; "1",
                // "2", "3" and "6" select indexes 0 to 3 with that many hours. For example, "3"
                // selects index 2 and a three-hour interval.
                cmboxBackupTimeInterval.SelectedIndex = 4;
                disTimer.Stop();
                Log.Write("不自动备份,定时器停止");
            }
            else
            {
                if (backupTimeIntervalValue.Equals("1"))
                {
                    cmboxBackupTimeInterval.SelectedIndex = 0;
                    disTimer.Interval = new TimeSpan(0, 1, 0, 0);
                }
                else if (backupTimeIntervalValue.Equals("2"))
                {
                    cmboxBackupTimeInterval.SelectedIndex = 1;
                    disTimer.Interval = new TimeSpan(0, 2, 0, 0);
                }
                else if (backupTimeIntervalValue.Equals("3"))
                {
                    cmboxBackupTimeInterval.SelectedIndex = 2;
                    disTimer.Interval = new TimeSpan(0, 3, 0, 0);
                }
                else if (backupTimeIntervalValue.Equals("6"))
                {
                    cmboxBackupTimeInterval.SelectedIndex = 3;
                    disTimer.Interval = new TimeSpan(0, 6, 0, 0);
                }
                // Removing the handler before adding it keeps exactly one Tick subscription, so a
                // backup does not run twice per tick if this setup runs again.
                disTimer.Tick -= new EventHandler(disTimer_Tick);
                disTimer.Tick += new EventHandler(disTimer_Tick);
                disTimer.Start();
                Log.Write("自动备份,定时器计时开始");
            }
        }

        private void initialBtnStyle()
        {
            // Each button under SPRegion's StackPanels carries its area code in DataContext. A
            // code found in dicDir gets the installed style; any other code gets the uninstalled
            // style and a tooltip.
            foreach (var sp in SPRegion.Children.OfType<StackPanel>())
            {
                foreach (var item in sp.Children.OfType<System.Windows.Controls.Button>())
                {
                    if (!string.IsNullOrEmpty(item.DataContext.ToString()))
                    {
                        if (dicDir.ContainsKey(item.DataContext.ToString()))
                        {
                            item.Style = (Style)this.FindResource("RegionInstalledButton_Style");
                            item.ToolTip = null;
                        }
                        else
                        {
                            item.Style = (Style)this.FindResource("RegionUnInstalledButton_Style");
                            item.ToolTip = "本机未安装该地区个税扣缴客户端";
                        }

                        // The button matching strStartUpRegion is restyled as selected after the
                        // installed or uninstalled style is set, so the selection wins. StartZrr
                        // calls this again after an install so the new area shows as installed.
                        if (!string.IsNullOrEmpty(strStartUpRegion))
                        {
                            if (item.DataContext.ToString().Equals(strStartUpRegion))
                            {
                                item.Style = (Style)this.FindResource("RegionSelectedButton_Style");
                            }
                        }
                    }
                }
            }
        }

        private void initialDir(string strTaxDirectory)
        {
            // An empty list from GetZrrkjPaths leaves dicDir, dicArea and dirList empty, and the
            // timer then logs that it has nothing to back up.
            if (string.IsNullOrEmpty(strTaxDirectory))
            {
                return;
            }
            // The input looks like "3100|C:\A;3302|D:\B": splitting on ';' and then on '|' gives
            // two entries, 3100 and 3302, each mapped to its folder.
            var splitValue = strTaxDirectory.Split(';');
            for (int i = 0; i < splitValue.Length; i++)
            {
                var splitKV = splitValue[i].Split('|');
                // An area installed twice keeps its first folder (the registered installation).
                if (dicDir.ContainsKey(splitKV[0]))
                    continue;
                dicDir.Add(splitKV[0], splitKV[1]);
                string sArea = "";
                // For a code that is not in areaNames, TryGetValue sets sArea to null, so dicArea
                // stores null for that code.
                areaNames.TryGetValue(splitKV[0], out sArea);
                dicArea.Add(splitKV[0], sArea);
                Log.Info(splitKV[0] + "|" + splitKV[1]);
            }
            // The timer walks this list; keys that are added to dicDir later do not appear in it.
            dirList = dicDir.ToList();
            Log.Info("初始化备份还原路径词典");
        }

        private bool GetProcesses()
        {
            // Returns true when no process named EPPortalITS is running, which is when the
            // client's data folders may be copied or replaced. Backups and restores refuse or skip
            // while it returns false.
            bool isPass = true;
            Process[] p = Process.GetProcessesByName("EPPortalITS");
            if (p.Length > 0)
            {
                isPass = false;
            }
            return isPass;
        }

        private string GetZrrkjPaths()
        {
            // Collects installations from two places. The first is the registered install for the
            // first matching uninstall id, whose area comes from the areacode line in
            // AppComs\Main\EPStatic.cfg. The second is each apps\zrrkj\z_NNNN folder that contains
            // EPPortal_DS3.0. The registered install is listed first, so initialDir keeps it when
            // both report the same code.
            List<string> zrrkjInstallList = new List<string>();

            string installPath = GetInstallPath("22660100010000_is1", "03210100020000_is1");

            if (!string.IsNullOrEmpty(installPath))
            {
                // If the registered folder has no EPStatic.cfg, ReadAllText throws and the
                // exception reaches the constructor, since nothing here catches it.
                string areacodecfg = File.ReadAllText(Path.Combine(installPath, "AppComs\\Main", "EPStatic.cfg"));
                Match mch = Regex.Match(areacodecfg, @"areacode=(\d{2,4})");

                if (mch.Success)
                {
                    string areacode = mch.Groups[1].Value;
                    // Codes of two or three digits are padded to four, so "31" becomes "3100" and
                    // matches an areaNames key. This reverses InstallZrr, which writes province
                    // codes as two digits.
                    zrrkjInstallList.Add(string.Format("{0}|{1}", areacode.PadRight(4, '0'), installPath));
                }
            }

            var zrrkjDir = Path.Combine(Vars.TaxDirectorys, "apps\\zrrkj");
            if (Directory.Exists(zrrkjDir))
            {
                foreach (string dir in Directory.GetDirectories(zrrkjDir))
                {
                    // A folder named z_3302 yields the code 3302. The stored value is its
                    // EPPortal_DS3.0 subfolder, which is where backups look for Data and where
                    // StartZrr looks for the exe.
                    Match mch = Regex.Match(Path.GetFileNameWithoutExtension(dir), @"z_(\d{4})");

                    if (mch.Success)
                    {
                        string path = string.Format("{0}|{1}", mch.Groups[1].Value, Path.Combine(dir, "EPPortal_DS3.0"));
                        if (Directory.Exists(Path.Combine(dir, "EPPortal_DS3.0")))
                        {
                            zrrkjInstallList.Add(path);
                        }
                    }
                }
            }

            // Joined with ';' in the order found; an empty list gives "".
            string paths = string.Join(";", zrrkjInstallList);
            return paths;
        }

        /// <summary>
        /// 获取指定ids第一个获取到安装路径
        /// </summary>
        /// <param name="ids">ids</param>
        /// <returns></returns>
        private string GetInstallPath(params string[] ids)
        {
            // Tries each id in turn, reading the WOW6432Node key first and then the native key.
            // Registry.GetValue returns null when a key is missing, so the search moves on to the
            // next id. A key that exists without InstallLocation yields the default "", which is
            // returned and ends the search. A call with one string binds to the
            // GetInstallPath(string) overload instead.
            foreach (var id in ids)
            {
                object InstallLocation = Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\WOW6432Node\Microsoft\Windows\CurrentVersion\Uninstall\" + id, "InstallLocation", "");
                if (InstallLocation == null || string.IsNullOrEmpty(InstallLocation.ToString()))
                    InstallLocation = Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\" + id, "InstallLocation", "");
                if (InstallLocation != null)
                {
                    return InstallLocation.ToString();
                }
            }
            return "";
        }

        //定时器触发自动备份
        private void disTimer_Tick(object sender, EventArgs e)
        {
            // The whole tick is skipped while any operation flag is set or the client is running.
            // Otherwise a background action walks dirList and backs up each area whose data
            // differs from its staging copy.
            Log.Write("自动备份开始：" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            if (isManual || isAutomatic || isRestore)
            {
                Log.Info("自动备份跳过-isManual[" + isManual + "];isAutomatic[" + isAutomatic + "];isRestore[" + isRestore + "]");
                return;
            }
            if (!GetProcesses())
            {
                Log.Info(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + ":自然人电子税局（扣缴端）正在进行，跳过此次自动备份");
                return;
            }

            TextBLastBackupTime.Text = "";
            TextBUploadTips.Text = "";

            if (dicDir.Count > 0)
            {
                // Action.BeginInvoke runs the loop on a thread-pool thread, a .NET Framework
                // delegate feature; controls are updated through Dispatcher.BeginInvoke from
                // inside it.
                new Action(() =>
                {
                    for (int i = 0; i < dirList.Count; i++)
                    {
                        var sourcePathData = Path.Combine(dirList[i].Value, "Data");
                        var sourcePathAppModulesData = Path.Combine(dirList[i].Value, "AppModules\\ITSKHD\\Data");

                        // Each area has its own staging folder, BaseDirectory\<code>\tempdata. It
                        // stays in place after a successful backup and serves as the snapshot the
                        // next tick compares against.
                        var tempdatapath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, dirList[i].Key, "tempdata");
                        var tempdatapathData = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, dirList[i].Key, "tempdata\\Data");
                        var tempdatapathAppModulesData = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, dirList[i].Key, "tempdata\\AppModulesData");
                        if (Directory.Exists(tempdatapath))
                        {
                            // Comparison needs both staging folders and both source folders. If
                            // any of the four is missing, as on the first run, the area is backed
                            // up without comparing.
                            if (Directory.Exists(tempdatapathData) && Directory.Exists(tempdatapathAppModulesData) && Directory.Exists(sourcePathData) && Directory.Exists(sourcePathAppModulesData))
                            {
                                bool isChangedData = IsChangeFolderContent(sourcePathData, tempdatapathData);
                                bool isChangedAppModulesData = IsChangeFolderContent(sourcePathAppModulesData, tempdatapathAppModulesData);
                                if (!isChangedData && !isChangedAppModulesData)
                                {
                                    // An unchanged area gets a log row and the loop moves to the
                                    // next area; nothing is copied or uploaded.
                                    DataBase.ExecuteNonQuery(string.Format("INSERT INTO logs ( logtime, content ) VALUES ('{0}','{1}'); ",
                                             DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), "数据文件无修改，跳过此次自动备份"));

                                    isAutomatic = false;
                                    isManual = false;
                                    Log.Info(" key:" + dirList[i].Key + " value:" + dirList[i].Value + " Count:" + dirList.Count + "数据文件无修改，跳过此次自动备份");
                                    continue;
                                }
                            }
                        }
                        // Marks an automatic backup as running, so manual backup, restore and exit
                        // are refused until the UI callback or the catch below clears the flag.
                        isAutomatic = true;

                        Log.Write("BackupDataToCloud begin " + i + " key:" + dirList[i].Key + " value:" + dirList[i].Value);
                        if (string.IsNullOrEmpty(dirList[i].Value))
                        {
                            isAutomatic = false;
                            isManual = false;
                            Log.Info(dirList[i].Key + "|" + dirList[i].Value + "--没有个税代扣代缴安装目录,此次自动备份取消");
                            continue;
                        }
                        else if (!Directory.Exists(sourcePathData) || !Directory.Exists(sourcePathAppModulesData) || (Directory.GetDirectories(sourcePathData).Length + Directory.GetFiles(sourcePathData).Length + Directory.GetDirectories(sourcePathAppModulesData).Length + Directory.GetFiles(sourcePathAppModulesData).Length) == 0)
                        {
                            // Source folders that are missing, or that together hold zero files
                            // and subfolders, skip this area; nothing is staged or uploaded for
                            // it.
                            isAutomatic = false;
                            isManual = false;
                            Log.Info(dirList[i].Key + "|" + dirList[i].Value + "--没有查询到数据文件，请确认个税代扣代缴安装目录是否设置正确");
                            continue;
                        }
                        // Automatic backups carry no remark, so the remark hex segment of the zip
                        // name is empty.
                        strRemark = "";
                        strRemarkHex = "";
                        try
                        {
                            Log.Info("判断程序的基目录下是否存在tempdata文件夹，如果不存在就新建");

                            if (!Directory.Exists(tempdatapath))
                            {
                                Directory.CreateDirectory(tempdatapath);
                            }
                            if (!Directory.Exists(tempdatapathData))
                            {
                                Directory.CreateDirectory(tempdatapathData);
                            }
                            else
                            {
                                // DelectDirectory empties the staging folder but keeps it. The
                                // copy below then replaces the previous snapshot instead of
                                // merging into it, and files deleted at the source also vanish
                                // from the snapshot.
                                DelectDirectory(tempdatapathData);
                            }
                            if (!Directory.Exists(tempdatapathAppModulesData))
                            {
                                Directory.CreateDirectory(tempdatapathAppModulesData);
                            }
                            else
                            {
                                DelectDirectory(tempdatapathAppModulesData);
                            }

                            Log.Info("复制需要备份的文件到指定目录");
                            // Status text is set through the Dispatcher because this code runs off
                            // the UI thread.
                            this.Dispatcher.BeginInvoke(new Action(() =>
                            {
                                TextBUploadTips.Text = "正在准备自动备份的数据文件";
                            }), new object[] { });
                            CopyFilesToDir(sourcePathData, tempdatapathData);
                            CopyFilesToDir(sourcePathAppModulesData, tempdatapathAppModulesData);

                            DataBase.ExecuteNonQuery(string.Format("INSERT INTO logs ( logtime, content ) VALUES ('{0}','{1}'); ",
                                    DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), "复制需要备份的数据文件"));

                            Log.Info("在复制完成后，压缩文件");
                            this.Dispatcher.BeginInvoke(new Action(() =>
                            {
                                TextBUploadTips.Text = "正在压缩自动备份的数据文件";
                            }), new object[] { });

                            // tempZipData is shared by all areas and emptied before each zip, so
                            // it holds only the archive about to be uploaded.
                            var tempZipData = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "tempZipData");
                            if (!Directory.Exists(tempZipData))
                            {
                                Directory.CreateDirectory(tempZipData);
                            }
                            else
                            {
                                DelectDirectory(tempZipData);
                            }
                            // The name is FILETIME ticks, "-1" for automatic, then
                            // "_code_remarkhex_-computer". With area 3100, an empty remark and
                            // computer PC01 it reads "<18 digits>-1_3100__-PC01". The cloud
                            // listing parser reads the mode digit at index 19 and finds the
                            // computer name after "_-".
                            var zipFileName = DateTime.Now.ToFileTime().ToString() + "-1_" + dirList[i].Key + "_" + strRemarkHex + "_" + "-" + SystemInformation.ComputerName;
                            // The archive holds the staging folder's contents, so its entries
                            // start with Data\ and AppModulesData\. ReductionData expects exactly
                            // these two folders after extraction.
                            ZipDirectory(tempdatapath, tempZipData, zipFileName);

                            DataBase.ExecuteNonQuery(string.Format("INSERT INTO logs ( logtime, content) VALUES ('{0}','{1}'); ", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), "生成压缩文件：" + zipFileName));

                            Log.Info("压缩成功的文件调用接口上传至云端");
                            this.Dispatcher.BeginInvoke(new Action(() =>
                            {
                                TextBUploadTips.Text = "自动备份的数据文件开始上传，请稍后...";
                            }), new object[] { });

                            // ZipDirectory appends ".zip", so the size is read from that file;
                            // CountSize formats it for the records.
                            FileInfo fileInfo = new FileInfo(tempZipData + "\\" + zipFileName + ".zip");
                            string fileSize = CountSize(fileInfo.Length);

                            // uploadFile rethrows upload errors, so a failed upload goes to the
                            // catch below and no success record is written.
                            uploadFile(tempZipData, zipFileName, fileSize);
                            Log.Info(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + ":" + zipFileName + " 数据文件上传成功");
                            var finishTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                            // The local success record stores the file name without the ".zip"
                            // extension, together with the formatted size and "自动" as the mode.
                            DataBase.ExecuteNonQuery(string.Format("INSERT INTO backuprecordinfo ( filesize, backuptime, backupmode, backupresult, filename ) VALUES ('{0}','{1}','{2}','{3}','{4}'); ",
                                                fileSize, finishTime, "自动", "成功", zipFileName));
                            DataBase.ExecuteNonQuery(string.Format("INSERT INTO logs ( logtime, content ) VALUES ('{0}','{1}'); ",
                                DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), "备份数据文件上传成功：" + zipFileName));

                            AppInfo.Set("lastBackupTime", finishTime);

                            // Reports the backup to the web service. A response code other than
                            // "2000" is only logged and does not fail the backup.
                            var postModel = new Dictionary<string, string>();
                            postModel["userId"] = Vars.UserId;
                            postModel["username"] = Vars.UserName;
                            postModel["phone"] = Vars.Phone;
                            postModel["nickname"] = Vars.NickName;
                            postModel["backuptime"] = finishTime;
                            postModel["filename"] = zipFileName;
                            postModel["filesize"] = fileSize;
                            postModel["backupmode"] = "自动";
                            postModel["backupresult"] = "成功";
                            // The area field gets the display name, not the code; a code missing
                            // from areaNames leaves sareaCode null.
                            string sareaCode = "";
                            areaNames.TryGetValue(dirList[i].Key, out sareaCode);
                            postModel["remark"] = "";
                            postModel["computerName"] = SystemInformation.ComputerName;
                            postModel["area"] = sareaCode;
                            postModel["type"] = "备份";
                            UCSoaClient.Get().SetHead("User-Token", Vars.USERTOKEN);
                            var respons = UCSoaClient.Get().Post("client/iit", postModel);
                            if (respons["code"].ToString() == "2000")
                            {
                                Log.Write("备份数据记录上传后台成功");
                            }
                            else
                            {
                                Log.Write("备份数据记录上传后台失败：" + respons["message"]);
                            }
                            // Keeps at most 100 files in the user's cloud folder by deleting the
                            // first Count - 100 entries of the listing. With 103 entries, indexes
                            // 0 to 2 are deleted and 100 remain.
                            UpYunClient client = UpYunClient.FromSettings();
                            UPResponse nextIdRespons = client.DirList("/" + UserID);
                            JavaScriptArray fileInfos = (JavaScriptArray)nextIdRespons.JSONData["files"];
                            if (fileInfos.Count > 100)
                            {
                                for (int j = 0; j < fileInfos.Count - 100; j++)
                                {
                                    JavaScriptObject mode = (JavaScriptObject)fileInfos[j];
                                    string fileName = mode["name"].ToString();
                                    client.DeleteFile("/" + UserID + "/" + fileName);
                                }
                                Log.Info("又拍云上的文件超过一百个,删除最早上传的文件");
                            }

                            // Refreshes the local record grid and then clears the flags on the UI
                            // thread; new backups and restores stay blocked until this callback
                            // runs.
                            this.Dispatcher.BeginInvoke(new Action(() =>
                            {
                                TextBUploadTips.Text = "自动备份的数据文件上传成功";
                                BtnSearchBackupRecord_Click(null, null);
                                TextBUploadTips.Text = "";
                                TextBLastBackupTime.Text = "上次备份时间：" + finishTime;
                                BtnBackupData.IsEnabled = true;

                                isAutomatic = false;
                                isManual = false;
                            }), new object[] { });
                        }
                        catch (Exception ex)
                        {
                            // Any failure in copying, zipping, uploading or record-keeping clears
                            // both flags. The error is only logged because this run is automatic,
                            // and the label falls back to the saved last backup time.
                            isAutomatic = false;
                            isManual = false;
                            Log.Write(ex);
                            // The staging copy is emptied, so the next tick sees the data as
                            // changed and tries this backup again.
                            if (Directory.Exists(tempdatapathData))
                                DelectDirectory(tempdatapathData);
                            this.Dispatcher.BeginInvoke(new Action(() =>
                            {
                                TextBUploadTips.Text = "";
                                BtnBackupData.IsEnabled = true;
                                if ((AppInfo.Get("lastBackupTime") != null) && (AppInfo.Get("lastBackupTime") != ""))
                                {
                                    TextBLastBackupTime.Text = "上次备份时间：" + AppInfo.Get("lastBackupTime");
                                }
                                else
                                {
                                    TextBLastBackupTime.Text = "";
                                }
                            }), new object[] { });
                        }
                    }
                }).BeginInvoke(null, null);
            }
            else
            {
                Log.Error("备份还原路径词典数据为空，无法自动备份");
            }
        }

        /// <summary>
        /// 判断文件夹目录下的文件是否有修改
        /// </summary>
        /// <param name="spath">文件地址</param>
        /// <param name="bpath">备份文件地址</param>
        /// <returns></returns>
        private bool IsChangeFolderContent(string spath, string bpath)
        {
            // Returns true when the two folders differ: a different file count, or a same-named
            // file whose length or UTC last-write time differs. File.Copy keeps the source's
            // last-write time, so a file that has not changed since it was staged compares equal.
            DirectoryInfo source = new DirectoryInfo(spath);
            FileInfo[] sfiles = source.GetFiles();

            DirectoryInfo backup = new DirectoryInfo(bpath);
            FileInfo[] bfiles = backup.GetFiles();

            if (sfiles.Length != bfiles.Length)
            {
                return true;
            }
            else
            {
                // Files are matched by name by scanning the whole backup list. For example, a.db
                // at 4096 bytes on both sides with equal write times counts as unchanged.
                for (int i = 0; i < sfiles.Length; i++)
                {
                    for (int j = 0; j < bfiles.Length; j++)
                    {
                        if (sfiles[i].Name == bfiles[j].Name)
                        {
                            if (sfiles[i].Length != bfiles[j].Length || sfiles[i].LastWriteTimeUtc != bfiles[j].LastWriteTimeUtc)//判断文件长度和修改时间是否相同来判定文件是否发生了修改
                            {
                                return true;
                            }
                        }
                    }
                }

            }
            // Subfolders are compared the same way, so a change inside one counts too.
            foreach (DirectoryInfo dir in source.GetDirectories())
            {
                // A source subfolder with no counterpart of the same name in the backup also
                // counts as a change.
                if (!Directory.Exists(Path.Combine(bpath, dir.Name)) || IsChangeFolderContent(dir.FullName, Path.Combine(bpath, dir.Name)))
                {
                    return true;
                }
            }
            return false;
        }


        //最小化到系统托盘
        private void Min_Click(object sender, RoutedEventArgs e)
        {
            // Minimizing raises StateChanged, and MainWindow_StateChanged1 then hides the window.
            this.WindowState = System.Windows.WindowState.Minimized;
        }

        //关闭程序
        private void Close_Click(object sender, RoutedEventArgs e)
        {
            // The close button does not exit. It removes the taskbar entry, minimizes (which hides
            // the window) and shows the tray balloon for 1000 ms; quitting goes through the tray
            // menu.
            ShowInTaskbar = false;
            this.WindowState = System.Windows.WindowState.Minimized;
            notifyIcon.ShowBalloonTip(1000);
        }

        //页面切换，设置其他标题样式
        private void TabCPITaxCloudBackup_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged bubbles up from the combo boxes and grids inside the tabs. Only
            // events raised by the TabControl itself switch the header buttons.
            if (e.Source is System.Windows.Controls.TabControl)
            {
                // Each tab index shows the active variant of its own header button and the normal
                // variant of the others. Tabs 1, 2 and 3 also reload their data when entered.
                if (TabCPITaxCloudBackup.SelectedIndex == 0)
                {
                    HeaderBtnIndex.Visibility = Visibility.Hidden;
                    HeaderBtnIndexActive.Visibility = Visibility.Visible;

                    HeaderBtnBackup.Visibility = Visibility.Visible;
                    HeaderBtnBackupActive.Visibility = Visibility.Hidden;

                    HeaderBtnReduction.Visibility = Visibility.Visible;
                    HeaderBtnReductionAction.Visibility = Visibility.Hidden;

                    HeaderBtnLog.Visibility = Visibility.Visible;
                    HeaderBtnLogAction.Visibility = Visibility.Hidden;

                    HeaderBtnSetting.Visibility = Visibility.Visible;
                    HeaderBtnSettingAction.Visibility = Visibility.Hidden;
                }
                else if (TabCPITaxCloudBackup.SelectedIndex == 1)
                {
                    HeaderBtnIndex.Visibility = Visibility.Visible;
                    HeaderBtnIndexActive.Visibility = Visibility.Hidden;

                    HeaderBtnBackup.Visibility = Visibility.Hidden;
                    HeaderBtnBackupActive.Visibility = Visibility.Visible;

                    HeaderBtnReduction.Visibility = Visibility.Visible;
                    HeaderBtnReductionAction.Visibility = Visibility.Hidden;

                    HeaderBtnLog.Visibility = Visibility.Visible;
                    HeaderBtnLogAction.Visibility = Visibility.Hidden;

                    HeaderBtnSetting.Visibility = Visibility.Visible;
                    HeaderBtnSettingAction.Visibility = Visibility.Hidden;

                    SetLastBackupTime();
                    // Entering the backup tab reloads the local records for the current date
                    // range.
                    BtnSearchBackupRecord_Click(null, null);
                }
                else if (TabCPITaxCloudBackup.SelectedIndex == 2)
                {
                    HeaderBtnIndex.Visibility = Visibility.Visible;
                    HeaderBtnIndexActive.Visibility = Visibility.Hidden;

                    HeaderBtnBackup.Visibility = Visibility.Visible;
                    HeaderBtnBackupActive.Visibility = Visibility.Hidden;

                    HeaderBtnReduction.Visibility = Visibility.Hidden;
                    HeaderBtnReductionAction.Visibility = Visibility.Visible;

                    HeaderBtnLog.Visibility = Visibility.Visible;
                    HeaderBtnLogAction.Visibility = Visibility.Hidden;

                    HeaderBtnSetting.Visibility = Visibility.Visible;
                    HeaderBtnSettingAction.Visibility = Visibility.Hidden;

                    // Entering the restore tab lists the cloud folder in the background.
                    BtnSearchCloudBackupRecord_Click(null, null);
                }
                else if (TabCPITaxCloudBackup.SelectedIndex == 3)
                {
                    HeaderBtnIndex.Visibility = Visibility.Visible;
                    HeaderBtnIndexActive.Visibility = Visibility.Hidden;

                    HeaderBtnBackup.Visibility = Visibility.Visible;
                    HeaderBtnBackupActive.Visibility = Visibility.Hidden;

                    HeaderBtnReduction.Visibility = Visibility.Visible;
                    HeaderBtnReductionAction.Visibility = Visibility.Hidden;

                    HeaderBtnLog.Visibility = Visibility.Hidden;
                    HeaderBtnLogAction.Visibility = Visibility.Visible;

                    HeaderBtnSetting.Visibility = Visibility.Visible;
                    HeaderBtnSettingAction.Visibility = Visibility.Hidden;

                    BtnSearchLog_Click(null, null);
                }
                else if (TabCPITaxCloudBackup.SelectedIndex == 4)
                {
                    HeaderBtnIndex.Visibility = Visibility.Visible;
                    HeaderBtnIndexActive.Visibility = Visibility.Hidden;

                    HeaderBtnBackup.Visibility = Visibility.Visible;
                    HeaderBtnBackupActive.Visibility = Visibility.Hidden;

                    HeaderBtnReduction.Visibility = Visibility.Visible;
                    HeaderBtnReductionAction.Visibility = Visibility.Hidden;

                    HeaderBtnLog.Visibility = Visibility.Visible;
                    HeaderBtnLogAction.Visibility = Visibility.Hidden;

                    HeaderBtnSetting.Visibility = Visibility.Hidden;
                    HeaderBtnSettingAction.Visibility = Visibility.Visible;
                }
            }
        }

        private void HeaderBtnIndex_Click(object sender, RoutedEventArgs e)
        {
            // Header buttons only change the selected tab; the reload happens in
            // TabCPITaxCloudBackup_SelectionChanged.
            if (TabCPITaxCloudBackup.SelectedIndex != 0)
            {
                TabCPITaxCloudBackup.SelectedIndex = 0;
            }
        }

        private void HeaderBtnBackup_Click(object sender, RoutedEventArgs e)
        {
            if (TabCPITaxCloudBackup.SelectedIndex != 1)
            {
                TabCPITaxCloudBackup.SelectedIndex = 1;
            }
        }

        private void HeaderBtnReduction_Click(object sender, RoutedEventArgs e)
        {
            if (TabCPITaxCloudBackup.SelectedIndex != 2)
            {
                TabCPITaxCloudBackup.SelectedIndex = 2;
            }
        }

        private void HeaderBtnLog_Click(object sender, RoutedEventArgs e)
        {
            if (TabCPITaxCloudBackup.SelectedIndex != 3)
            {
                TabCPITaxCloudBackup.SelectedIndex = 3;
            }
        }



        private void HeaderBtnSetting_Click(object sender, RoutedEventArgs e)
        {
            if (TabCPITaxCloudBackup.SelectedIndex != 4)
            {
                TabCPITaxCloudBackup.SelectedIndex = 4;
            }
        }

        private void BtnPITLogin_Click(object sender, RoutedEventArgs e)
        {
            // A region button must be clicked first; StartZrr then launches or installs that
            // region's client.
            if (string.IsNullOrEmpty(strStartUpRegion))
            {
                CustomMessageBox.Show("请选择个税扣缴企业所在省市", "提示", MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }
            StartZrr(strStartUpRegion);
        }

        private void StartUpPIT_Click(object sender, RoutedEventArgs e)
        {
            // Records the clicked button's area code and restyles all region buttons the same way
            // initialBtnStyle does, with the clicked one marked as selected.
            strStartUpRegion = ((System.Windows.Controls.Button)sender).DataContext.ToString();

            foreach (var sp in SPRegion.Children.OfType<StackPanel>())
            {
                foreach (var item in sp.Children.OfType<System.Windows.Controls.Button>())
                {
                    if (!string.IsNullOrEmpty(item.DataContext.ToString()))
                    {
                        if (item.DataContext.ToString().Equals(strStartUpRegion))
                        {
                            item.Style = (Style)this.FindResource("RegionSelectedButton_Style");
                        }
                        else
                        {
                            if (dicDir.ContainsKey(item.DataContext.ToString()))
                            {
                                item.Style = (Style)this.FindResource("RegionInstalledButton_Style");
                                item.ToolTip = null;
                            }
                            else
                            {
                                item.Style = (Style)this.FindResource("RegionUnInstalledButton_Style");
                                item.ToolTip = "本机未安装该地区个税扣缴客户端";
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Launches the client for area code dq. A dicDir entry whose folder exists is taken as the
        /// folder holding EPEvenue_SH.exe; otherwise the target is
        /// apps\zrrkj\z_&lt;dq&gt;\EPPortal_DS3.0. When the exe is missing, the install runs in the
        /// background, the area is registered and the client starts. Returns the EPPortal_DS3.0
        /// path only on the z_ branch, otherwise "".
        /// </summary>
        private string StartZrr(string dq)
        {
            string sourcePath = "";
            var dir = "";
            string exePath = "";
            // TryGetValue leaves dir null for an unknown code, and Directory.Exists(null) is
            // false, so an unknown code takes the z_ branch.
            dicDir.TryGetValue(dq, out dir);
            if (!Directory.Exists(dir))
            {
                dir = Path.Combine(Vars.TaxDirectorys,
                    string.Format("apps\\zrrkj\\z_{0}", dq));
                // Only z_<dq> is created here. EPPortal_DS3.0 must not exist yet, because
                // InstallZrr moves the extracted folder to that path with Directory.Move.
                Directory.CreateDirectory(dir);
                sourcePath = Path.Combine(dir, "EPPortal_DS3.0");
                exePath = Path.Combine(sourcePath, "EPEvenue_SH.exe");
            }
            else
            {
                exePath = Path.Combine(dir, "EPEvenue_SH.exe");
            }
            if (!File.Exists(exePath))
            {
                // The install can block for minutes: the updater wait, extraction and move retries
                // all run on this thread. That is why it runs on a thread-pool thread while
                // SimplePLoading is shown.
                new Action(() =>
                {
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        SimplePLoading.Visibility = Visibility.Visible;
                    }), new object[] { });

                    InstallZrr(dq, sourcePath);
                    if (File.Exists(exePath))
                    {
                        // Registering the area in dicDir and dicArea lets manual backups, restores
                        // and region styling treat it as installed.
                        dicDir.Add(dq, sourcePath);
                        string areaData = "";
                        areaNames.TryGetValue(dq, out areaData);
                        dicArea.Add(dq, areaData);
                        this.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            initialBtnStyle();
                            SimplePLoading.Visibility = Visibility.Collapsed;
                        }), new object[] { });
                        Process.Start(exePath);
                    }
                    else
                    {
                        this.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            SimplePLoading.Visibility = Visibility.Collapsed;
                            Log.Error("安装失败请重试");
                            CustomMessageBox.Show("安装失败请重试", "提示", MessageBoxButton.OK, MessageBoxImage.Error);
                        }), new object[] { });
                    }
                }).BeginInvoke(null, null);
            }
            else
            {
                if (File.Exists(exePath))
                {
                    Process.Start(exePath);
                }
            }
            return sourcePath;
        }

        private bool Extract7z(string file, string apps_path)
        {
            try
            {
                // Loads 7z.dll from the TaxDirectorys folder before extracting. The caller passes
                // a full path as file, and Path.Combine returns a rooted second argument
                // unchanged, so archiveFileName is that path.
                SevenZipBase.SetLibraryPath(Path.Combine(Vars.TaxDirectorys, "7z.dll"));
                string archiveFileName = Path.Combine(apps_path, file);
                using (var extractor = new SevenZipExtractor(archiveFileName))
                {
                    extractor.ExtractArchive(apps_path);
                }

                return true;
            }
            catch (Exception ex)
            {
                // Any exception is logged and reported as false, and DownApp turns false into a
                // user message.
                Log.Error(ex.Message);
                return false;
            }
        }

        private void StartUpdateDown(string exeFile)
        {
            // Starts the updater with /Silent /NoIcon /NoReport and then polls once a second for a
            // process named after the file without ".exe". The poll runs up to 1200 times, about
            // 20 minutes, and waits one extra second after the process disappears. A missing exe
            // returns at once.
            string executableName = exeFile;
            if (File.Exists(executableName))
            {
                System.Diagnostics.Process.Start(executableName, "/Silent /NoIcon /NoReport");

                int errorTimes = 1200;

                //等待更新程序运行结束
                while (errorTimes > 0)
                {
                    if (System.Diagnostics.Process.GetProcessesByName(Path.GetFileName(exeFile).Replace(".exe", "")).Length != 0)
                    {
                        Thread.Sleep(1000);
                    }
                    else
                    {
                        Thread.Sleep(1000);
                        break;
                    }
                    errorTimes--;
                }
            }
        }

        private string DownApp(string des)
        {
            // Returns "" on success or a user message on failure. If app.7z is not yet in
            // apps\zrrkj, the updater runs and the check is repeated; the archive is then
            // extracted into des.
            string data = "";
            try
            {
                string file = Path.Combine(Vars.TaxDirectorys, "apps\\zrrkj\\app.7z");
                if (!File.Exists(file))
                {
                    var exeFile = Path.Combine(Vars.TaxDirectorys, "apps\\zrrkj\\update", "zrrkjupdate.exe");
                    StartUpdateDown(exeFile);
                }
                if (!File.Exists(file))
                {
                    data = "应用下载失败，请重启软件后重试";
                }
                else
                {
                    //解压app.7z到目标路径
                    bool b = Extract7z(file, des);
                    if (!b)
                    {
                        data = "应用解压失败，请重启软件后重试";
                    }
                    Log.Write("解压成功");
                }
                return data;
            }
            catch (Exception ex)
            {
                Log.Write(ex);
            }
            finally
            { }
            return data;
        }

        /// <summary>
        /// 安装自然人客户端
        /// </summary>
        /// <returns></returns>
        private bool InstallZrr(string dq, string path)
        {
            // Extracting into apps\zrrkj produces an EPPortal_DS3.0 folder there, which is then
            // moved to path, the area's own z_ folder.
            var des = Path.Combine(Vars.TaxDirectorys, "apps\\zrrkj");
            string data = DownApp(des);
            if (data == "")
            {
                // Waits 3 s, then makes up to ten move-and-configure attempts; each failure is
                // logged and retried after 2 s. The method returns true whenever the download step
                // succeeded, so StartZrr checks for the exe to decide whether the install worked.
                Thread.Sleep(3000);
                for (int i = 0; i < 10; i++)
                {
                    try
                    {
                        Directory.Move(Path.Combine(des, "EPPortal_DS3.0"), path);

                        //修改地区
                        string cfg = Path.Combine(path, "AppComs\\Main", "EPStatic.cfg");
                        string cfgText = File.ReadAllText(cfg);
                        // Fills the {area} placeholder. Province codes ending in 00 are written as
                        // two digits ("3100" becomes "31"), and other codes are written in full
                        // ("3302"). GetZrrkjPaths pads them back to four digits.
                        cfgText = cfgText.Replace("{area}", dq.EndsWith("00") ? dq.Substring(0, 2) : dq);
                        File.WriteAllText(cfg, cfgText);
                    }
                    catch (Exception ex)
                    {
                        Log.Write(ex);
                        Thread.Sleep(2000);
                        continue;
                    }
                    break;
                }

                return true;
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// 设置备份时的标识信息
        /// </summary>
        /// <param name="sremark">备注名称</param>
        /// <param name="saear">地区名称</param>
        private void SetBackupRemark(string sremark, string saear)
        {
            // Callback from WindowRemark; it runs while the dialog is open, before
            // BtnBackupData_Click reads strSelectedArea. Only the hex form reaches the zip name.
            strRemark = sremark;
            strRemarkHex = GetHexFromChs(sremark);
            strSelectedArea = saear;
        }

        public static string GetHexFromChs(string s)
        {
            // Encodes the text as GB2312 and writes each byte in uppercase hex: "ab" gives bytes
            // 0x61 0x62, which become "6162". An empty remark gives "". GetChsFromHex reverses the
            // conversion.
            Encoding unicode = Encoding.GetEncoding("gb2312");
            byte[] bytess = unicode.GetBytes(s);
            string re_string = "";
            for (int i = 0; i < bytess.Length; i++)
            {
                re_string += string.Format("{0:X}", bytess[i]);
            }
            return re_string;
        }
        public static string GetChsFromHex(string hex)
        {
            // Reads two hex digits per byte and decodes them as GB2312, so "6162" gives "ab" and
            // "" gives "". A null input, an odd length or a pair that is not hex throws
            // ArgumentException after logging.
            if (hex == null)
                throw new ArgumentNullException("hex");
            if (hex.Length % 2 != 0)
            {
                Log.Write("hex\u00A0is\u00A0not\u00A0a\u00A0valid\u00A0number!");
                throw new ArgumentException("hex\u00A0is\u00A0not\u00A0a\u00A0valid\u00A0number!", "hex");
            }
            byte[] bytes = new byte[hex.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                try
                {
                    bytes[i] = byte.Parse(hex.Substring(i * 2, 2), System.Globalization.NumberStyles.HexNumber);
                }
                catch
                {
                    Log.Write("hex\u00A0is\u00A0not\u00A0a\u00A0valid\u00A0hex\u00A0number!");
                    throw new ArgumentException("hex\u00A0is\u00A0not\u00A0a\u00A0valid\u00A0hex\u00A0number!", "hex");
                }
            }

            Encoding unicode = Encoding.GetEncoding("gb2312");
            return unicode.GetString(bytes);
        }

        //查询备份数据
        private void BtnSearchBackupRecord_Click(object sender, RoutedEventArgs e)
        {
            Log.Write(BackupDateStart.Text);
            Log.Write(BackupDateEnd.Text);
            // Empty pickers default to the first of the month and the current time, and the dates
            // are then read back from the pickers' text.
            if (string.IsNullOrEmpty(BackupDateStart.Text))
            {
                BackupDateStart.SelectedDate = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            }
            if (string.IsNullOrEmpty(BackupDateEnd.Text))
            {
                BackupDateEnd.SelectedDate = DateTime.Now;
            }

            Log.Write("重置后时间：" + BackupDateStart.Text);
            Log.Write("重置后时间：" + BackupDateEnd.Text);

            // The range is half-open, from the start date at 00:00 to 00:00 on the day after the
            // end date. With start on the 1st and end on the 15th, it covers the 1st through the
            // whole 15th. String comparison works because backuptime is stored as yyyy-MM-dd
            // HH:mm:ss, which sorts like time.
            var startTime = Convert.ToDateTime(BackupDateStart.Text).Date.ToString("yyyy-MM-dd HH:mm:ss");
            var endTime = Convert.ToDateTime(BackupDateEnd.Text).AddDays(1).Date.ToString("yyyy-MM-dd HH:mm:ss");
            var dt = DataBase.ExecuteDataTable(string.Format("SELECT * FROM backuprecordinfo where backuptime >= '{0}' and backuptime < '{1}' order by backuptime desc", startTime, endTime));

            BackupDataList.Clear();
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    BackupDataMode mode = new BackupDataMode();
                    mode.FileSize = dt.Rows[i]["filesize"].ToString();
                    mode.BackupTime = dt.Rows[i]["backuptime"].ToString();
                    mode.BackupMode = dt.Rows[i]["backupmode"].ToString();
                    mode.BackupResult = dt.Rows[i]["backupresult"].ToString();

                    mode.BackupRemark = "";
                    mode.BackupArea = "";
                    var Filename = dt.Rows[i]["filename"].ToString();
                    // Record names are split on '_'. "<time>-0_3100_6162_-PC01" gives four parts:
                    // part 1 is the area code and part 2 the remark hex. A three-part name without
                    // an area code has the remark hex in part 1.
                    if (Filename.Contains("_"))
                    {
                        var splitByStr = Filename.Split('_');
                        if (splitByStr.Length > 3)
                        {
                            string sareaData = "";
                            areaNames.TryGetValue(splitByStr[1], out sareaData);
                            mode.BackupArea = sareaData;
                            mode.BackupRemark = GetChsFromHex(splitByStr[2]);
                        }
                        else
                        {
                            mode.BackupRemark = GetChsFromHex(splitByStr[1]);
                        }
                    }
                    BackupDataList.Add(mode);
                }
                BackupDataGrid.ItemsSource = BackupDataList;
            }
        }

        //备份数据
        private void BtnBackupData_Click(object sender, RoutedEventArgs e)
        {
            // Refuses while any operation runs, then asks for a remark and an area in
            // WindowRemark, which is given dicArea.
            if (isAutomatic)
            {
                CustomMessageBox.Show("当前正在自动备份，不能再次备份！", "提示", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            else if (isManual)
            {
                CustomMessageBox.Show("当前正在备份，不能再次备份！", "提示", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            else if (isRestore)
            {
                CustomMessageBox.Show("当前正在还原数据，不能备份!", "提示", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            WindowRemark windowRemark = new WindowRemark(dicArea);//传入已安装的地区句柄
            windowRemark.setRemark += new WindowRemark.SetRemark(SetBackupRemark);//子窗口事件方法句柄
            var wr = windowRemark.ShowDialog();

            // ShowDialog returns bool?, and Convert.ToBoolean turns null into false, so only an
            // explicit OK continues.
            if (System.Convert.ToBoolean(wr))
            {
                // Set before BackupDataToCloud so that the timer tick and the other buttons see a
                // backup in progress. Every early return in BackupDataToCloud clears it again.
                isManual = true;

                var sourcePathValue = "";
                // strSelectedArea is used as a dicDir key, so the dialog's callback must pass an
                // area code. An unknown code leaves sourcePathValue null and shows an error.
                dicDir.TryGetValue(strSelectedArea, out sourcePathValue);
                if (!string.IsNullOrEmpty(sourcePathValue))
                {
                    BackupDataToCloud(0, strSelectedArea, sourcePathValue);
                }
                else
                {
                    isManual = false;
                    Log.Error(strSelectedArea + "对应的路径为：" + sourcePathValue);
                    CustomMessageBox.Show("当前选择的自然人扣缴客户端对应的地区有误，请重试或联系客服人员", "提示", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        private void BackupDataToCloud(int backupMode)
        {
            // Backs up the single folder named by the TaxDirectory setting. That setting must end
            // with a path separator because "Data" is appended by concatenation. It stages into
            // BaseDirectory\tempdata, names the zip without an area code
            // ("<time>-<mode>_<remarkhex>_-<computer>") and posts nothing to the web service.
            // backupMode 0 is manual and shows dialogs; any other value runs as automatic and
            // clears the remark.
            Log.Write("BackupDataToCloud begin");
            TextBLastBackupTime.Text = "";
            TextBUploadTips.Text = "";

            string strTaxDirectory = AppInfo.Get("TaxDirectory");
            string sourcePathData = strTaxDirectory + "Data";
            string sourcePathAppModulesData = strTaxDirectory + "AppModules\\ITSKHD\\Data";
            if (string.IsNullOrEmpty(strTaxDirectory))
            {
                isAutomatic = false;
                isManual = false;
                if (backupMode == 0)
                {
                    CustomMessageBox.Show("没有设置个税代扣代缴安装目录", "提示", MessageBoxButton.OK, MessageBoxImage.Error);
                    Log.Info(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + ":没有设置个税代扣代缴安装目录");
                }
                else
                {
                    Log.Info(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + ":没有设置个税代扣代缴安装目录,自动备份取消");
                }
                return;
            }
            else if (!Directory.Exists(sourcePathData) || !Directory.Exists(sourcePathAppModulesData) || (Directory.GetDirectories(sourcePathData).Length + Directory.GetFiles(sourcePathData).Length + Directory.GetDirectories(sourcePathAppModulesData).Length + Directory.GetFiles(sourcePathAppModulesData).Length) == 0)
            {
                isAutomatic = false;
                isManual = false;
                CustomMessageBox.Show("没有查询到数据文件，请确认个税代扣代缴安装目录是否设置正确", "提示", MessageBoxButton.OK, MessageBoxImage.Error);
                Log.Info(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + ":没有查询到数据文件，请确认个税代扣代缴安装目录是否设置正确");
                return;
            }
            else if (!GetProcesses())
            {
                if (backupMode == 0)
                {
                    isAutomatic = false;
                    isManual = false;
                    CustomMessageBox.Show("请关闭已经启动的自然人电子税局（扣缴端）后再进行尝试", "提示", MessageBoxButton.OK, MessageBoxImage.Error);
                    Log.Info(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + ":请关闭已经启动的自然人电子税局（扣缴端）后再进行尝试");
                }
                return;
            }

            string strbackupMode = "";
            if (backupMode == 0)
            {
                strbackupMode = "手动";
            }
            else
            {
                strbackupMode = "自动";
                strRemark = "";
                strRemarkHex = "";
            }
            // The checks above run on the UI thread; copying, zipping and uploading run on a
            // thread-pool thread.
            new Action(() =>
            {
                try
                {
                    Log.Info(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + ":判断程序的基目录下是否存在tempdata文件夹，如果不存在就新建");

                    var tempdatapath = AppDomain.CurrentDomain.BaseDirectory + "tempdata";
                    var tempdatapathData = AppDomain.CurrentDomain.BaseDirectory + "tempdata\\Data";
                    var tempdatapathAppModulesData = AppDomain.CurrentDomain.BaseDirectory + "tempdata\\AppModulesData";
                    if (!Directory.Exists(tempdatapath))
                    {
                        Directory.CreateDirectory(tempdatapath);
                    }
                    if (!Directory.Exists(tempdatapathData))
                    {
                        Directory.CreateDirectory(tempdatapathData);
                    }
                    else
                    {
                        DelectDirectory(tempdatapathData);
                    }
                    if (!Directory.Exists(tempdatapathAppModulesData))
                    {
                        Directory.CreateDirectory(tempdatapathAppModulesData);
                    }
                    else
                    {
                        DelectDirectory(tempdatapathAppModulesData);
                    }

                    Log.Info(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + ":复制需要备份的文件到指定目录");
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        if (backupMode == 0)
                        {
                            TextBUploadTips.Text = "正在准备备份的数据文件";
                        }
                        else
                        {
                            TextBUploadTips.Text = "正在准备自动备份的数据文件";
                        }
                    }), new object[] { });
                    CopyFilesToDir(sourcePathData, tempdatapathData);
                    CopyFilesToDir(sourcePathAppModulesData, tempdatapathAppModulesData);

                    DataBase.ExecuteNonQuery(string.Format("INSERT INTO logs ( logtime, content ) VALUES ('{0}','{1}'); ",
                                             DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), "复制需要备份的数据文件"));

                    Log.Info(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + ":在复制完成后，压缩文件");

                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        if (backupMode == 0)
                        {
                            TextBUploadTips.Text = "正在压缩备份的数据文件";
                        }
                        else
                        {
                            TextBUploadTips.Text = "正在压缩自动备份的数据文件";
                        }
                    }), new object[] { });

                    var tempZipData = AppDomain.CurrentDomain.BaseDirectory + "tempZipData";
                    if (!Directory.Exists(tempZipData))
                    {
                        Directory.CreateDirectory(tempZipData);
                    }
                    else
                    {
                        DelectDirectory(tempZipData);
                    }
                    // Manual names carry "-0" and automatic names "-1" at index 18 and 19, the
                    // same position the cloud listing parser reads.
                    var zipFileName = DateTime.Now.ToFileTime().ToString() + "-" + backupMode + "_" + strRemarkHex + "_" + "-" + SystemInformation.ComputerName;
                    ZipDirectory(tempdatapath, tempZipData, zipFileName);

                    DataBase.ExecuteNonQuery(string.Format("INSERT INTO logs ( logtime, content) VALUES ('{0}','{1}'); ", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), "生成压缩文件：" + zipFileName));

                    Log.Info(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + ":压缩成功的文件调用接口上传至云端");
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        if (backupMode == 0)
                        {
                            TextBUploadTips.Text = "备份数据文件开始上传，请稍后...";
                        }
                        else
                        {
                            TextBUploadTips.Text = "自动备份的数据文件开始上传，请稍后...";
                        }
                    }), new object[] { });

                    FileInfo fileInfo = new FileInfo(tempZipData + "\\" + zipFileName + ".zip");
                    string fileSize = CountSize(fileInfo.Length);

                    uploadFile(tempZipData, zipFileName, fileSize);
                    Log.Info(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + ":" + zipFileName + " 数据文件上传成功");
                    var finishTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    DataBase.ExecuteNonQuery(string.Format("INSERT INTO backuprecordinfo ( filesize, backuptime, backupmode, backupresult, filename ) VALUES ('{0}','{1}','{2}','{3}','{4}'); ",
                                                fileSize, finishTime, strbackupMode, "成功", zipFileName));
                    DataBase.ExecuteNonQuery(string.Format("INSERT INTO logs ( logtime, content ) VALUES ('{0}','{1}'); ",
                        DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), "备份数据文件上传成功：" + zipFileName));

                    AppInfo.Set("lastBackupTime", finishTime);

                    //判断及删除又拍云上最早上传的文件
                    UpYunClient client = UpYunClient.FromSettings();
                    UPResponse nextIdRespons = client.DirList("/" + UserID);
                    JavaScriptArray fileInfos = (JavaScriptArray)nextIdRespons.JSONData["files"];
                    if (fileInfos.Count > 100)
                    {
                        for (int i = 0; i < fileInfos.Count - 100; i++)
                        {
                            JavaScriptObject mode = (JavaScriptObject)fileInfos[i];
                            string fileName = mode["name"].ToString();
                            client.DeleteFile("/" + UserID + "/" + fileName);
                        }
                        Log.Info(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + ":又拍云上的文件超过一百个,删除最早上传的文件");
                    }

                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        if (backupMode == 0)
                        {
                            TextBUploadTips.Text = "备份数据文件上传成功";
                            CustomMessageBox.Show("备份成功", "提示", MessageBoxButton.OK, MessageBoxImage.Information);
                        }
                        else
                        {
                            TextBUploadTips.Text = "自动备份的数据文件上传成功";
                        }
                        BtnSearchBackupRecord_Click(null, null);
                        TextBUploadTips.Text = "";
                        TextBLastBackupTime.Text = "上次备份时间：" + finishTime;
                        BtnBackupData.IsEnabled = true;

                        isAutomatic = false;
                        isManual = false;
                    }), new object[] { });
                }
                catch (Exception ex)
                {
                    isAutomatic = false;
                    isManual = false;
                    Log.Write(ex);
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        TextBUploadTips.Text = "";
                        BtnBackupData.IsEnabled = true;
                        if ((AppInfo.Get("lastBackupTime") != null) && (AppInfo.Get("lastBackupTime") != ""))
                        {
                            TextBLastBackupTime.Text = "上次备份时间：" + AppInfo.Get("lastBackupTime");
                        }
                        else
                        {
                            TextBLastBackupTime.Text = "";
                        }
                        CustomMessageBox.Show(ex.Message, "提示", MessageBoxButton.OK, MessageBoxImage.Error);
                    }), new object[] { });
                }
            }).BeginInvoke(null, null);
        }

        private void BackupDataToCloud(int backupMode, string dirKey, string dirValue)
        {
            // Backs up one area, where dirKey is the area code and dirValue its folder from
            // dicDir. A background action stages the two data folders, zips them into tempZipData
            // and uploads the zip. It then writes the local records, posts the record with the
            // remark to the web service, trims the cloud folder to 100 files and finally clears
            // the flags on the UI thread.
            Log.Write("BackupDataToCloud begin");
            TextBLastBackupTime.Text = "";
            TextBUploadTips.Text = "";

            string strTaxDirectory = dirValue;
            string sourcePathData = Path.Combine(strTaxDirectory, "Data");
            string sourcePathAppModulesData = Path.Combine(strTaxDirectory, "AppModules\\ITSKHD\\Data");
            // Each guard clears both flags itself because the caller set isManual before calling.
            // Dialogs appear only for manual runs (backupMode 0); the logs record every case.
            if (string.IsNullOrEmpty(strTaxDirectory))
            {
                isAutomatic = false;
                isManual = false;
                if (backupMode == 0)
                {
                    CustomMessageBox.Show("没有设置个税代扣代缴安装目录", "提示", MessageBoxButton.OK, MessageBoxImage.Error);
                    Log.Info(dirKey + "|" + dirValue + "--没有设置个税代扣代缴安装目录");
                }
                else
                {
                    Log.Info(dirKey + "|" + dirValue + "--没有设置个税代扣代缴安装目录,自动备份取消");
                }
                return;
            }
            else if (!Directory.Exists(sourcePathData) || !Directory.Exists(sourcePathAppModulesData) || (Directory.GetDirectories(sourcePathData).Length + Directory.GetFiles(sourcePathData).Length + Directory.GetDirectories(sourcePathAppModulesData).Length + Directory.GetFiles(sourcePathAppModulesData).Length) == 0)
            {
                isAutomatic = false;
                isManual = false;
                if (backupMode == 0)
                {
                    CustomMessageBox.Show("没有查询到数据文件，请确认个税代扣代缴安装目录是否设置正确", "提示", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                Log.Info(dirKey + "|" + dirValue + ";备份方式：" + backupMode + "--没有查询到数据文件，请确认个税代扣代缴安装目录是否设置正确");
                return;
            }
            else if (!GetProcesses())
            {
                isAutomatic = false;
                isManual = false;
                if (backupMode == 0)
                {
                    CustomMessageBox.Show("请关闭已经启动的自然人电子税局（扣缴端）后再进行尝试", "提示", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                Log.Info(dirKey + "|" + dirValue + ";备份方式：" + backupMode + "--自然人电子税局（扣缴端）程序未关闭，无法备份！");
                return;
            }


            string strbackupMode = "";
            if (backupMode == 0)
            {
                strbackupMode = "手动";
            }
            else
            {
                strbackupMode = "自动";
                strRemark = "";
                strRemarkHex = "";
            }
            new Action(() =>
            {
                try
                {
                    Log.Info(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + ":判断程序的基目录下是否存在tempdata文件夹，如果不存在就新建");

                    // This is the same per-area staging folder the timer uses, so a manual backup
                    // also refreshes the snapshot for the next automatic change check.
                    var tempdatapath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, dirKey, "tempdata");
                    var tempdatapathData = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, dirKey, "tempdata\\Data");
                    var tempdatapathAppModulesData = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, dirKey, "tempdata\\AppModulesData");
                    if (!Directory.Exists(tempdatapath))
                    {
                        Directory.CreateDirectory(tempdatapath);
                    }
                    if (!Directory.Exists(tempdatapathData))
                    {
                        Directory.CreateDirectory(tempdatapathData);
                    }
                    else
                    {
                        DelectDirectory(tempdatapathData);
                    }
                    if (!Directory.Exists(tempdatapathAppModulesData))
                    {
                        Directory.CreateDirectory(tempdatapathAppModulesData);
                    }
                    else
                    {
                        DelectDirectory(tempdatapathAppModulesData);
                    }

                    Log.Info(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + ":复制需要备份的文件到指定目录");
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        if (backupMode == 0)
                        {
                            TextBUploadTips.Text = "正在准备备份的数据文件";
                        }
                        else
                        {
                            TextBUploadTips.Text = "正在准备自动备份的数据文件";
                        }
                    }), new object[] { });

                    CopyFilesToDir(sourcePathData, tempdatapathData);
                    CopyFilesToDir(sourcePathAppModulesData, tempdatapathAppModulesData);

                    DataBase.ExecuteNonQuery(string.Format("INSERT INTO logs ( logtime, content ) VALUES ('{0}','{1}'); ",
                                             DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), "复制需要备份的数据文件"));

                    Log.Info(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + ":在复制完成后，压缩文件");

                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        if (backupMode == 0)
                        {
                            TextBUploadTips.Text = "正在压缩备份的数据文件";
                        }
                        else
                        {
                            TextBUploadTips.Text = "正在压缩自动备份的数据文件";
                        }
                    }), new object[] { });

                    var tempZipData = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "tempZipData");
                    if (!Directory.Exists(tempZipData))
                    {
                        Directory.CreateDirectory(tempZipData);
                    }
                    else
                    {
                        DelectDirectory(tempZipData);
                    }
                    // For area 3302 with remark "ab", a manual backup produces "<18
                    // digits>-0_3302_6162_-<computer>".
                    var zipFileName = DateTime.Now.ToFileTime().ToString() + "-" + backupMode + "_" + dirKey + "_" + strRemarkHex + "_" + "-" + SystemInformation.ComputerName;
                    ZipDirectory(tempdatapath, tempZipData, zipFileName);

                    DataBase.ExecuteNonQuery(string.Format("INSERT INTO logs ( logtime, content) VALUES ('{0}','{1}'); ", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), "生成压缩文件：" + zipFileName));

                    Log.Info(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + ":压缩成功的文件调用接口上传至云端");
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        if (backupMode == 0)
                        {
                            TextBUploadTips.Text = "备份数据文件开始上传";
                        }
                        else
                        {
                            TextBUploadTips.Text = "自动备份的数据文件开始上传";
                        }
                    }), new object[] { });

                    FileInfo fileInfo = new FileInfo(tempZipData + "\\" + zipFileName + ".zip");
                    string fileSize = CountSize(fileInfo.Length);

                    uploadFile(tempZipData, zipFileName, fileSize);
                    Log.Info(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + ":" + zipFileName + " 数据文件上传成功");
                    var finishTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    DataBase.ExecuteNonQuery(string.Format("INSERT INTO backuprecordinfo ( filesize, backuptime, backupmode, backupresult, filename ) VALUES ('{0}','{1}','{2}','{3}','{4}'); ",
                                                fileSize, finishTime, strbackupMode, "成功", zipFileName));
                    DataBase.ExecuteNonQuery(string.Format("INSERT INTO logs ( logtime, content ) VALUES ('{0}','{1}'); ",
                        DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), "备份数据文件上传成功：" + zipFileName));

                    var postModel = new Dictionary<string, string>();
                    postModel["userId"] = Vars.UserId;
                    postModel["username"] = Vars.UserName;
                    postModel["phone"] = Vars.Phone;
                    postModel["nickname"] = Vars.NickName;
                    postModel["backuptime"] = finishTime;
                    postModel["filename"] = zipFileName;
                    postModel["filesize"] = fileSize;
                    postModel["backupmode"] = strbackupMode;
                    postModel["backupresult"] = "成功";
                    string sareaCode = "";
                    areaNames.TryGetValue(dirKey, out sareaCode);
                    // Unlike the timer, this sends the plain remark; it is empty for automatic
                    // runs because it was cleared above.
                    postModel["remark"] = strRemark;
                    postModel["computerName"] = SystemInformation.ComputerName;
                    postModel["area"] = sareaCode;
                    postModel["type"] = "备份";
                    UCSoaClient.Get().SetHead("User-Token", Vars.USERTOKEN);
                    var respons = UCSoaClient.Get().Post("client/iit", postModel);

                    if (respons["code"].ToString() == "2000")
                    {
                        Log.Write("备份数据记录上传后台成功");
                    }
                    else
                    {
                        Log.Write("备份数据记录上传后台失败：" + respons["message"]);
                    }

                    AppInfo.Set("lastBackupTime", finishTime);

                    //判断及删除又拍云上最早上传的文件
                    UpYunClient client = UpYunClient.FromSettings();
                    UPResponse nextIdRespons = client.DirList("/" + UserID);
                    JavaScriptArray fileInfos = (JavaScriptArray)nextIdRespons.JSONData["files"];
                    if (fileInfos.Count > 100)
                    {
                        for (int i = 0; i < fileInfos.Count - 100; i++)
                        {
                            JavaScriptObject mode = (JavaScriptObject)fileInfos[i];
                            string fileName = mode["name"].ToString();
                            client.DeleteFile("/" + UserID + "/" + fileName);
                        }
                        Log.Info(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + ":又拍云上的文件超过一百个,删除最早上传的文件");
                    }

                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        if (backupMode == 0)
                        {
                            TextBUploadTips.Text = "备份数据文件上传成功";
                            CustomMessageBox.Show("备份成功", "提示", MessageBoxButton.OK, MessageBoxImage.Information);
                        }
                        else
                        {
                            TextBUploadTips.Text = "自动备份的数据文件上传成功";
                        }
                        // Reloads the local grid so the new record appears, then clears the flags
                        // as the last step of the UI callback.
                        BtnSearchBackupRecord_Click(null, null);
                        TextBUploadTips.Text = "";
                        TextBLastBackupTime.Text = "上次备份时间：" + finishTime;
                        BtnBackupData.IsEnabled = true;

                        isAutomatic = false;
                        isManual = false;
                    }), new object[] { });
                }
                catch (Exception ex)
                {
                    isAutomatic = false;
                    isManual = false;
                    Log.Write(ex);
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        TextBUploadTips.Text = "";
                        BtnBackupData.IsEnabled = true;
                        if ((AppInfo.Get("lastBackupTime") != null) && (AppInfo.Get("lastBackupTime") != ""))
                        {
                            TextBLastBackupTime.Text = "上次备份时间：" + AppInfo.Get("lastBackupTime");
                        }
                        else
                        {
                            TextBLastBackupTime.Text = "";
                        }
                        CustomMessageBox.Show(ex.Message, "提示", MessageBoxButton.OK, MessageBoxImage.Error);
                    }), new object[] { });
                }
            }).BeginInvoke(null, null);
        }

        /// <summary>
        /// 设置还原目录
        /// </summary>
        /// <param name="saear">地区</param>
        private void SetReductionAreaMain(string saear)
        {
            // Callback from WindowReductionArea. The value is later split on '|', and part 1 is
            // used as both the dicDir key and the areaNames key.
            strReductionArea = saear;
        }

        private void initialComboxList(JavaScriptArray fileInfos, string selectComputer, string selectRemark, string selectArea)
        {
            // Rebuilds the three filter lists from the cloud file names, adding each distinct
            // non-empty value once and "全部" last, then restores the previous selections.
            ComputerList.Clear();
            RemarkList.Clear();
            AreaList.Clear();

            for (int i = 0; i < fileInfos.Count; i++)
            {
                string computerName = "";
                string remark = "";
                string area = "";
                JavaScriptObject mode = (JavaScriptObject)fileInfos[i];
                var fileName = mode["name"].ToString();

                if (!fileName.Contains("_-"))
                {
                    // Names without "_-" hold only time, mode and computer. The computer name
                    // starts at index 21, after 18 time digits, '-', the mode digit and '_', and
                    // the last four characters (".zip") are dropped.
                    string computer = fileName.Substring(21);
                    computerName = computer.Substring(0, computer.Length - 4);
                }
                else
                {
                    // For "<time>-0_3100_6162_-PC01.zip", the computer is "PC01" and the text
                    // between the first '_' and "_-" is "3100_6162". That splits into area 3100
                    // and remark hex 6162; a segment without an inner '_' is all remark hex.
                    int computerStratIndex = fileName.IndexOf("_-") + 2;
                    string computer = fileName.Substring(computerStratIndex);
                    computerName = computer.Substring(0, computer.Length - 4);

                    int remarkstartIndex = fileName.IndexOf("_") + 1;
                    int remarkendIndex = fileName.IndexOf("_-");
                    string remarkHex = fileName.Substring(remarkstartIndex, remarkendIndex - remarkstartIndex);
                    if (remarkHex.Contains("_"))
                    {
                        var splitValue = remarkHex.Split('_');
                        areaNames.TryGetValue(splitValue[0], out area);
                        remark = GetChsFromHex(splitValue[1]);
                    }
                    else
                    {
                        remark = GetChsFromHex(fileName.Substring(remarkstartIndex, remarkendIndex - remarkstartIndex));
                    }
                }

                if (!string.IsNullOrEmpty(computerName) && !ComputerList.Contains(computerName))
                {
                    ComputerList.Add(computerName);
                }
                if (!string.IsNullOrEmpty(remark) && !RemarkList.Contains(remark))
                {
                    RemarkList.Add(remark);
                }
                if (!string.IsNullOrEmpty(area) && !AreaList.Contains(area))
                {
                    AreaList.Add(area);
                }
            }
            // "全部" is appended after the distinct values, and choosing it turns that filter off in
            // the cloud query.
            ComputerList.Add("全部");
            RemarkList.Add("全部");
            AreaList.Add("全部");

            cmboxBackupComputer.ItemsSource = ComputerList;
            cmboxBackupRemark.ItemsSource = RemarkList;
            cmboxArea.ItemsSource = AreaList;

            cmboxBackupComputer.SelectedItem = selectComputer;
            cmboxBackupRemark.SelectedItem = selectRemark;
            cmboxArea.SelectedItem = selectArea;

        }

        /// <summary>
        /// 下拉查询框改变事件
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void cmboxBackupComputer_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Each filter change reruns the cloud query; BtnSearchCloudBackupRecord_Click detaches
            // these handlers while it refills the lists.
            BtnSearchCloudBackupRecord_Click(null, null);
            e.Handled = true;
        }

        /// <summary>
        /// 下拉查询框改变事件
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void cmboxBackupRemark_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            BtnSearchCloudBackupRecord_Click(null, null);
            e.Handled = true;
        }

        /// <summary>
        /// 下拉查询框改变事件
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void cmboxArea_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            BtnSearchCloudBackupRecord_Click(null, null);
            e.Handled = true;
        }

        //查询云端备份数据
        private void BtnSearchCloudBackupRecord_Click(object sender, RoutedEventArgs e)
        {
            Log.Write(ReductionDateStart.Text);
            Log.Write(ReductionDateEnd.Text);
            // Empty pickers default to the first of the month and today. The range is half-open up
            // to the day after the end date, as in the local query.
            if (string.IsNullOrEmpty(ReductionDateStart.Text))
            {
                ReductionDateStart.SelectedDate = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            }
            if (string.IsNullOrEmpty(ReductionDateEnd.Text))
            {
                ReductionDateEnd.SelectedDate = DateTime.Today;
            }

            Log.Write("重置后时间：" + ReductionDateStart.Text);
            Log.Write("重置后时间：" + ReductionDateEnd.Text);

            DateTime startTime = Convert.ToDateTime(ReductionDateStart.Text).Date;
            DateTime endTime = Convert.ToDateTime(ReductionDateEnd.Text).AddDays(1).Date;

            // The cloud listing is fetched on a background action; the list building and filtering
            // run in the Dispatcher callback because they touch the combo boxes and the grid.
            new Action(() =>
            {
                try
                {
                    UpYunClient client = UpYunClient.FromSettings();
                    UPResponse nextIdRespons = client.DirList("/" + UserID);
                    JavaScriptArray fileInfos = (JavaScriptArray)nextIdRespons.JSONData["files"];

                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {

                        CloudBackupDataList.Clear();
                        //查询条件初始化
                        string selectComputer = "";
                        string selectRemark = "";
                        string selectArea = "";
                        // Setting ItemsSource and SelectedItem in initialComboxList raises
                        // SelectionChanged, which would rerun this query. The handlers are
                        // detached around the rebuild to stop that loop.
                        cmboxBackupComputer.SelectionChanged -= new SelectionChangedEventHandler(cmboxBackupComputer_SelectionChanged);
                        cmboxBackupRemark.SelectionChanged -= new SelectionChangedEventHandler(cmboxBackupRemark_SelectionChanged);
                        cmboxArea.SelectionChanged -= new SelectionChangedEventHandler(cmboxArea_SelectionChanged);

                        // The previous selections are read before the lists are rebuilt; no
                        // selection counts as "全部".
                        if (cmboxBackupComputer.SelectedValue == null || string.IsNullOrEmpty(cmboxBackupComputer.SelectedValue.ToString()))
                        {
                            selectComputer = "全部";
                        }
                        else
                        {
                            selectComputer = cmboxBackupComputer.SelectedValue.ToString();
                        }
                        if (cmboxBackupRemark.SelectedValue == null)
                        {
                            selectRemark = "全部";
                        }
                        else
                        {
                            selectRemark = cmboxBackupRemark.SelectedValue.ToString();
                        }
                        if (cmboxArea.SelectedValue == null)
                        {
                            selectArea = "全部";
                        }
                        else
                        {
                            selectArea = cmboxArea.SelectedValue.ToString();
                        }
                        initialComboxList(fileInfos, selectComputer, selectRemark, selectArea);
                        cmboxBackupComputer.SelectionChanged += new SelectionChangedEventHandler(cmboxBackupComputer_SelectionChanged);
                        cmboxBackupRemark.SelectionChanged += new SelectionChangedEventHandler(cmboxBackupRemark_SelectionChanged);
                        cmboxArea.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(cmboxArea_SelectionChanged);


                        // Walks the listing from the last entry to the first, so the grid shows
                        // entries in reverse listing order.
                        for (var i = fileInfos.Count - 1; i >= 0; i--)
                        {
                            JavaScriptObject mode = (JavaScriptObject)fileInfos[i];
                            var fileName = mode["name"].ToString();
                            char[] fileNameList = fileName.ToCharArray();
                            string str_backupMode = "";
                            // Index 19 is the mode digit, preceded by 18 FILETIME digits and '-'.
                            // So "<18 digits>-1_..." is automatic and any other digit is manual.
                            if (fileNameList[19].ToString() == "1")
                            {
                                str_backupMode = "自动";
                            }
                            else
                            {
                                str_backupMode = "手动";
                            }
                            BackupDataMode backupMode = new BackupDataMode();
                            backupMode.FullFileName = fileName;
                            backupMode.FileSize = CountSize(Convert.ToInt64(mode["length"]));

                            // last_modified is seconds since the Unix epoch in UTC. Converting the
                            // epoch to local time first makes dt local; in UTC+8, for example, a
                            // value of 3600 gives 09:00 on the epoch day.
                            DateTime dt_1970 = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
                            DateTime dt = dt_1970.AddSeconds(Convert.ToInt64(mode["last_modified"]));
                            backupMode.BackupArea = "";
                            if (!fileName.Contains("_-"))
                            {
                                var computer = fileName.Substring(21);
                                backupMode.BackupComputer = computer.Substring(0, computer.Length - 4);
                                backupMode.BackupRemark = "";
                            }
                            else
                            {
                                int computerStratIndex = fileName.IndexOf("_-") + 2;
                                var computer = fileName.Substring(computerStratIndex);
                                backupMode.BackupComputer = computer.Substring(0, computer.Length - 4);

                                int remarkstartIndex = fileName.IndexOf("_") + 1;
                                int remarkendIndex = fileName.IndexOf("_-");
                                string remarkHex = fileName.Substring(remarkstartIndex, remarkendIndex - remarkstartIndex);
                                if (remarkHex.Contains("_"))
                                {
                                    var splitValue = remarkHex.Split('_');
                                    string sareaData = "";
                                    areaNames.TryGetValue(splitValue[0], out sareaData);
                                    backupMode.BackupArea = sareaData;
                                    backupMode.BackupRemark = GetChsFromHex(splitValue[1]);
                                }
                                else
                                {
                                    backupMode.BackupRemark = GetChsFromHex(fileName.Substring(remarkstartIndex, remarkendIndex - remarkstartIndex));
                                }
                            }
                            backupMode.BackupTime = dt.ToString("yyyy-MM-dd HH:mm:ss");
                            backupMode.BackupMode = str_backupMode;

                            // The eight branches cover every combination of the three filters.
                            // Each adds the entry only when every filter not set to 全部 matches
                            // exactly and dt falls in the range. Filters are read from the combo
                            // boxes' Text.
                            if (cmboxBackupComputer.Text.Equals("全部") && cmboxBackupRemark.Text.Equals("全部") && cmboxArea.Text.Equals("全部"))
                            {
                                if (dt >= startTime && dt < endTime)
                                {
                                    CloudBackupDataList.Add(backupMode);
                                }
                            }
                            else if (!cmboxBackupComputer.Text.Equals("全部") && cmboxBackupRemark.Text.Equals("全部") && cmboxArea.Text.Equals("全部"))
                            {
                                if (backupMode.BackupComputer.Equals(cmboxBackupComputer.Text))
                                {
                                    if (dt >= startTime && dt < endTime)
                                    {
                                        CloudBackupDataList.Add(backupMode);
                                    }
                                }
                            }
                            else if (cmboxBackupComputer.Text.Equals("全部") && !cmboxBackupRemark.Text.Equals("全部") && cmboxArea.Text.Equals("全部"))
                            {
                                if (backupMode.BackupRemark.Equals(cmboxBackupRemark.Text))
                                {
                                    if (dt >= startTime && dt < endTime)
                                    {
                                        CloudBackupDataList.Add(backupMode);
                                    }
                                }
                            }
                            else if (cmboxBackupComputer.Text.Equals("全部") && cmboxBackupRemark.Text.Equals("全部") && !cmboxArea.Text.Equals("全部"))
                            {
                                if (backupMode.BackupArea.Equals(cmboxArea.Text))
                                {
                                    if (dt >= startTime && dt < endTime)
                                    {
                                        CloudBackupDataList.Add(backupMode);
                                    }
                                }
                            }
                            else if (!cmboxBackupComputer.Text.Equals("全部") && !cmboxBackupRemark.Text.Equals("全部") && cmboxArea.Text.Equals("全部"))
                            {
                                if (backupMode.BackupComputer.Equals(cmboxBackupComputer.Text) && backupMode.BackupRemark.Equals(cmboxBackupRemark.Text))
                                {
                                    if (dt >= startTime && dt < endTime)
                                    {
                                        CloudBackupDataList.Add(backupMode);
                                    }
                                }
                            }
                            else if (!cmboxBackupComputer.Text.Equals("全部") && cmboxBackupRemark.Text.Equals("全部") && !cmboxArea.Text.Equals("全部"))
                            {
                                if (backupMode.BackupComputer.Equals(cmboxBackupComputer.Text) && backupMode.BackupArea.Equals(cmboxArea.Text))
                                {
                                    if (dt >= startTime && dt < endTime)
                                    {
                                        CloudBackupDataList.Add(backupMode);
                                    }
                                }
                            }
                            else if (cmboxBackupComputer.Text.Equals("全部") && !cmboxBackupRemark.Text.Equals("全部") && !cmboxArea.Text.Equals("全部"))
                            {
                                if (backupMode.BackupRemark.Equals(cmboxBackupRemark.Text) && backupMode.BackupArea.Equals(cmboxArea.Text))
                                {
                                    if (dt >= startTime && dt < endTime)
                                    {
                                        CloudBackupDataList.Add(backupMode);
                                    }
                                }
                            }
                            else
                            {
                                if (backupMode.BackupComputer.Equals(cmboxBackupComputer.Text) && backupMode.BackupRemark.Equals(cmboxBackupRemark.Text)
                                    && backupMode.BackupArea.Equals(cmboxArea.Text))
                                {
                                    if (dt >= startTime && dt < endTime)
                                    {
                                        CloudBackupDataList.Add(backupMode);
                                    }
                                }
                            }
                        }
                        CloudBackupDataGrid.ItemsSource = CloudBackupDataList;
                    }), new object[] { });
                }
                catch (Exception ex)
                {
                    // Single quotes are removed because the message is embedded in a quoted SQL
                    // literal. A message that mentions 404 is shown as "还未有个税备份数据。".
                    string msg = "从云获取数据出错：" + ex.Message.Replace("'", "");
                    DataBase.ExecuteNonQuery(string.Format("INSERT INTO logs ( logtime, content ) VALUES ('{0}','{1}'); ",
                                             DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), msg));
                    if (msg.Contains("404"))
                    {
                        msg = "还未有个税备份数据。";
                    }
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        CustomMessageBox.Show(msg, "提示", MessageBoxButton.OK, MessageBoxImage.Information);
                    }), new object[] { });
                }
            }).BeginInvoke(null, null);

        }


        /// <summary>
        /// 指定文件恢复功能
        /// 当还原失败、出现异常时执行
        /// 文件回到还原之前的版本
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void BtnMedicalBox_Click(object sender, RoutedEventArgs e)
        {
            if (CustomMessageBox.Show("当还原失败，出现异常情况使用该功能，点击确定按钮将本地数据还原到最近一次还原之前的数据", "提示", MessageBoxButton.OKCancel, MessageBoxImage.Error) == MessageBoxResult.OK)
            {
                // Copies the newest snapshot folders, chosen by GetLastFolder from tempBackupData
                // and AppModules\ITSKHD\tempBackupData, back over the live Data folders. It uses
                // the last restore's area when that area is still in dicDir, otherwise the
                // TaxDirectory setting.
                string strTaxDirectory = AppInfo.Get("TaxDirectory");
                // A restore keeps the data it replaced under its area's install folder.
                if (!string.IsNullOrEmpty(strReductionArea) && dicDir.ContainsKey(strReductionArea.Split('|')[1]))
                    strTaxDirectory = dicDir[strReductionArea.Split('|')[1]];
                string sourcePathData = Path.Combine(strTaxDirectory, "Data");
                string sourcePathAppModulesData = Path.Combine(strTaxDirectory, "AppModules\\ITSKHD\\Data");
                string tempBackupData = Path.Combine(strTaxDirectory, "tempBackupData");
                string tempBackupAppModulesData = Path.Combine(strTaxDirectory, "AppModules\\ITSKHD\\tempBackupData");

                if (!Directory.Exists(tempBackupData) || !Directory.Exists(tempBackupAppModulesData))
                {
                    DataBase.ExecuteNonQuery(string.Format("INSERT INTO logs ( logtime, content ) VALUES ('{0}','{1}'); ",
                        DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), "备份数据不存在"));

                    CustomMessageBox.Show("未还原操作，备份数据不存在", "提示", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }

                // GetLastFolder returns "" when no snapshot folder exists, and CopyFilesToDir then
                // finds no source and copies nothing.
                string strPathTempBackupDataLast = GetLastFolder(tempBackupData);
                string strPathTempBackupAppModulesDataLast = GetLastFolder(tempBackupAppModulesData);

                try
                {
                    // The copy overwrites same-named files and leaves any other live files in
                    // place.
                    CopyFilesToDir(strPathTempBackupDataLast, sourcePathData);
                    CopyFilesToDir(strPathTempBackupAppModulesDataLast, sourcePathAppModulesData);

                    DataBase.ExecuteNonQuery(string.Format("INSERT INTO logs ( logtime, content ) VALUES ('{0}','{1}'); ",
                    DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), "还原到还原前数据成功"));
                }
                catch (Exception ex)
                {
                    DataBase.ExecuteNonQuery(string.Format("INSERT INTO logs ( logtime, content ) VALUES ('{0}','{1}'); ",
                                             DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), "还原到还原前数据：" + ex.Message.Replace("'", "")));

                    CustomMessageBox.Show(ex.Message, "提示", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }

        }

        /// <summary>
        /// 还原数据
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void BtnRenew_Click(object sender, RoutedEventArgs e)
        {
            // Restores the cloud backup on the clicked row once the client is closed and the user
            // confirms the target area in WindowReductionArea.
            if (isManual || isAutomatic)
            {
                CustomMessageBox.Show("正在备份数据，不能同时对数据进行还原操作", "提示", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            else if (isRestore)
            {
                CustomMessageBox.Show("正在还原数据，不能再次对数据进行还原操作", "提示", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            TextBReductionTips.Text = "";
            // Set before the process check and the dialog so the timer cannot start a backup
            // meanwhile. Every exit path below clears it unless ReductionData takes over.
            isRestore = true;

            if (!GetProcesses())
            {
                isRestore = false;
                CustomMessageBox.Show("请关闭已经启动的自然人电子税局（扣缴端）后再进行尝试", "提示", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            BackupDataMode model = (BackupDataMode)((System.Windows.Controls.Button)sender).DataContext;
            string sRemark = "";
            // For a four-part name such as "<time>-0_3100_6162_-PC01.zip", part 1 is the area
            // code, so the dialog receives "上海市|3100". Names without an area code pass an empty
            // code.
            if (model.FullFileName.Split('_').Length > 3)
            {
                sRemark = model.FullFileName.Split('_')[1];
            }
            // Cleared so that a cancelled dialog, or one that never calls back, cannot reuse the
            // previous restore's area.
            strReductionArea = "";
            WindowReductionArea windowReductionArea = new WindowReductionArea(dicArea, model.BackupArea + "|" + sRemark);//传入已安装的地区句柄
            windowReductionArea.setReductionArea += new WindowReductionArea.SetReductionArea(SetReductionAreaMain);//子窗口事件方法句柄
            var rd = windowReductionArea.ShowDialog();

            if (System.Convert.ToBoolean(rd))
            {
                if (!string.IsNullOrEmpty(strReductionArea))
                {
                    ReductionData(model);
                }
                else
                {
                    Log.Error("strReductionArea值为:" + strReductionArea);
                    isRestore = false;
                }
            }
            else
            {
                isRestore = false;
            }

        }

        private void ReductionData(BackupDataMode model)
        {
            // The steps are: download the zip into an emptied BaseDirectory\tempUnZipdata, move
            // the live Data folders into timestamped snapshot folders, extract the zip in place
            // and copy its Data and AppModulesData into the live paths. It then reports to the web
            // service and empties QueryData. isRestore is cleared on the UI thread after success,
            // or directly on failure.
            try
            {
                string FullFileName = model.FullFileName;

                var tempUnZipDirectory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "tempUnZipdata");
                // Emptying the folder first leaves only the downloaded zip in it, so the
                // extraction loop below handles just that file.
                if (!Directory.Exists(tempUnZipDirectory))
                {
                    Directory.CreateDirectory(tempUnZipDirectory);
                }
                else
                {
                    DelectDirectory(tempUnZipDirectory);
                }
                string tempUnZipBackupDirectory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "tempUnZipBackupDirectory");
                TextBReductionTips.Text = "正在下载备份文件...";
                Log.Info("准备下载备份文件");
                new Action(() =>
                {
                    try
                    {
                        //下载备份文件
                        downloadFile(FullFileName, tempUnZipDirectory, (len) =>
                        {
                            // The callback receives bytes downloaded; dividing by 1024 twice and
                            // rounding to two places shows megabytes, so 5242880 bytes shows as 5.
                            this.Dispatcher.BeginInvoke(new Action(() =>
                            {
                                TextBReductionTips.Text = "正在下载备份文件,总计:" + model.FileSize + ",已下载" + Math.Round((len / 1024.00 / 1024.00), 2).ToString() + "M";
                            }), new object[] { });
                        });
                        DataBase.ExecuteNonQuery(string.Format("INSERT INTO logs ( logtime, content ) VALUES ('{0}','{1}'); ",
                                                        DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), "文件下载成功"));
                        Log.Info("文件下载成功");
                        this.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            TextBReductionTips.Text = "文件下载成功";
                        }), new object[] { });

                        Log.Info("复制当前的数据文件到指定目录");
                        string strTaxDirectory = "";
                        // Part 1 of the dialog result is the area code, and its dicDir folder is
                        // the restore target.
                        dicDir.TryGetValue(strReductionArea.Split('|')[1], out strTaxDirectory);
                        string sourcePathData = Path.Combine(strTaxDirectory, "Data");
                        string sourcePathAppModulesData = Path.Combine(strTaxDirectory, "AppModules\\ITSKHD\\Data");
                        string tempBackupData = Path.Combine(strTaxDirectory, "tempBackupData");
                        string tempBackupAppModulesData = Path.Combine(strTaxDirectory, "AppModules\\ITSKHD\\tempBackupData");
                        Log.Info("根据ReductionArea窗口所选的地区设置还原路径strTaxDirectory:" + strTaxDirectory);
                        var nowDateTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

                        //下面代码的作用是将字符串里面的':' 和 ' '切换成字符'-',方便给文件命名
                        StringBuilder str = new StringBuilder();
                        // Turns "yyyy-MM-dd HH:mm:ss" into "yyyy-MM-dd-HH-mm-ss". That is a valid
                        // folder name, and its fixed-width fields sort in time order, which
                        // GetLastFolder relies on.
                        for (int i = 0; i < nowDateTime.Length; i++)
                        {
                            if (nowDateTime[i].Equals(' ') || nowDateTime[i].Equals(':'))
                            {
                                str.Append('-');
                            }
                            else
                            {
                                str.Append(nowDateTime[i]);
                            }
                        }
                        var newFileName = str.ToString();

                        string tempBackupDataNow = Path.Combine(strTaxDirectory, "tempBackupData\\", newFileName);
                        string tempBackupAppModulesDataNow = Path.Combine(strTaxDirectory, "AppModules\\ITSKHD\\tempBackupData\\", newFileName);
                        if (!Directory.Exists(tempBackupData))
                        {
                            Directory.CreateDirectory(tempBackupData);
                        }
                        if (!Directory.Exists(tempBackupAppModulesData))
                        {
                            Directory.CreateDirectory(tempBackupAppModulesData);
                        }

                        // The live folders are moved rather than copied, so the extracted data
                        // lands in empty folders and the old data becomes the snapshot
                        // BtnMedicalBox_Click restores. The snapshots sit under the same install
                        // folder because Directory.Move cannot cross volumes.
                        Directory.Move(sourcePathData, tempBackupDataNow);
                        Directory.Move(sourcePathAppModulesData, tempBackupAppModulesDataNow);
                        DataBase.ExecuteNonQuery(string.Format("INSERT INTO logs ( logtime, content ) VALUES ('{0}','{1}'); ", nowDateTime, "复制当前的数据文件到指定目录，为解压做准备"));
                        this.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            TextBReductionTips.Text = "备份当前数据文件成功";
                        }), new object[] { });

                        DirectoryInfo tempUnZipDir = new DirectoryInfo(tempUnZipDirectory);
                        FileSystemInfo[] fileSysteminfos = tempUnZipDir.GetFileSystemInfos();
                        // Each entry here is the downloaded zip, which UnZip extracts beside
                        // itself into Data and AppModulesData.
                        for (int i = 0; i < fileSysteminfos.Length; i++)
                        {
                            if (fileSysteminfos.Length > 0)
                            {
                                UnZip(fileSysteminfos[i].FullName, tempUnZipDirectory, "");
                            }
                        }

                        DataBase.ExecuteNonQuery(string.Format("INSERT INTO logs ( logtime, content ) VALUES ('{0}','{1}'); ", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), "文件解压缩成功"));
                        this.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            TextBReductionTips.Text = "正在";
                        }), new object[] { });

                        // The live folders no longer exist after the move; CopyDirectory creates
                        // them.
                        CopyFilesToDir(Path.Combine(tempUnZipDirectory, "Data"), sourcePathData);
                        CopyFilesToDir(Path.Combine(tempUnZipDirectory, "AppModulesData"), sourcePathAppModulesData);
                        DataBase.ExecuteNonQuery(string.Format("INSERT INTO logs ( logtime, content ) VALUES ('{0}','{1}'); ", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), "文件还原成功"));

                        //上传还原数据记录
                        var postModel = new Dictionary<string, string>();
                        postModel["userId"] = Vars.UserId;
                        postModel["username"] = Vars.UserName;
                        postModel["phone"] = Vars.Phone;
                        postModel["nickname"] = Vars.NickName;
                        postModel["backuptime"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                        postModel["filename"] = model.FullFileName;
                        postModel["filesize"] = model.FileSize;
                        postModel["backupmode"] = model.BackupMode;
                        postModel["backupresult"] = "成功";
                        string sareaCode = "";
                        areaNames.TryGetValue(strReductionArea.Split('|')[1], out sareaCode);
                        postModel["remark"] = model.BackupRemark;
                        // When restoring onto another machine, computerName records both names as
                        // "backupPC|thisPC".
                        if (SystemInformation.ComputerName.Equals(model.BackupComputer))
                        {
                            postModel["computerName"] = model.BackupComputer;
                        }
                        else
                        {
                            postModel["computerName"] = model.BackupComputer + "|" + SystemInformation.ComputerName;
                        }

                        postModel["area"] = sareaCode;
                        postModel["type"] = "还原";

                        UCSoaClient.Get().SetHead("User-Token", Vars.USERTOKEN);
                        var respons = UCSoaClient.Get().Post("client/iit", postModel);
                        if (respons["code"].ToString() == "2000")
                        {
                            Log.Write("还原数据记录上传后台成功");
                        }
                        else
                        {
                            Log.Write("还原数据记录上传后台失败：" + respons["message"]);
                        }

                        //还原数据后将浏览器缓存的数据文件夹QueryData中的数据删除
                        string sPathQueryDataData = Path.Combine(strTaxDirectory, "AppModules\\ITSKHD\\QueryData");
                        // QueryData is emptied rather than deleted, so the folder itself stays for
                        // the client.
                        if (Directory.Exists(sPathQueryDataData))
                        {
                            DelectDirectory(sPathQueryDataData);
                        }


                        this.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            TextBReductionTips.Text = "文件还原成功";
                        }), new object[] { });

                        this.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            isRestore = false;
                            CustomMessageBox.Show("还原成功！", "提示", MessageBoxButton.OK, MessageBoxImage.Information);
                        }), new object[] { });
                    }
                    catch (Exception ex)
                    {
                        // A failure after the move leaves the old data in the timestamped snapshot
                        // folders, where BtnMedicalBox_Click can copy it back.
                        Log.Error(ex.Message);
                        isRestore = false;
                        DataBase.ExecuteNonQuery(string.Format("INSERT INTO logs ( logtime, content ) VALUES ('{0}','{1}'); ",
                                                 DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), "还原失败:" + ex.Message.Replace("'", "")));
                        this.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            TextBReductionTips.Text = "";
                            CustomMessageBox.Show("还原失败:" + ex.Message, "提示", MessageBoxButton.OK, MessageBoxImage.Error);
                        }), new object[] { });
                    }
                }).BeginInvoke(null, null);
            }
            catch (Exception ex)
            {
                Log.Error(ex.Message);
                isRestore = false;
                DataBase.ExecuteNonQuery(string.Format("INSERT INTO logs ( logtime, content ) VALUES ('{0}','{1}'); ",
                                         DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), "还原失败:" + ex.Message.Replace("'", "")));
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    TextBReductionTips.Text = "";
                    CustomMessageBox.Show("还原失败:" + ex.Message, "提示", MessageBoxButton.OK, MessageBoxImage.Error);
                }), new object[] { });
            }
        }

        private void BtnDelete_Click(object sender, RoutedEventArgs e)
        {
            // The row's DataContext is the BackupDataMode it shows, and its FullFileName is the
            // cloud object name including ".zip".
            string fullName = ((BackupDataMode)((System.Windows.Controls.Button)sender).DataContext).FullFileName;
            if (CustomMessageBox.Show("是否确认删除所选的备份数据，删除后数据不可恢复。", "提示", MessageBoxButton.OKCancel, MessageBoxImage.Information) == MessageBoxResult.OK)
            {
                // The deletion runs on a background action. Logging, the message and the grid
                // reload run on the UI thread, whether the delete succeeded or failed.
                new Action(() =>
                {
                    try
                    {
                        UpYunClient client = UpYunClient.FromSettings();
                        client.DeleteFile("/" + UserID + "/" + fullName);
                        this.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            DataBase.ExecuteNonQuery(string.Format("INSERT INTO logs ( logtime, content ) VALUES ('{0}','{1}'); ",
                                                     DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), fullName + "删除成功"));
                            CustomMessageBox.Show(fullName + "删除成功", "提示", MessageBoxButton.OK, MessageBoxImage.Information);
                            BtnSearchCloudBackupRecord_Click(null, null);
                        }), new object[] { });
                    }
                    catch (Exception ex)
                    {
                        this.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            var msg = fullName + "删除失败：" + ex.Message.Replace("'", "");
                            DataBase.ExecuteNonQuery(string.Format("INSERT INTO logs ( logtime, content ) VALUES ('{0}','{1}'); ",
                                                     DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), msg));
                            CustomMessageBox.Show(msg, "提示", MessageBoxButton.OK, MessageBoxImage.Information);
                            BtnSearchCloudBackupRecord_Click(null, null);
                        }), new object[] { });
                    }
                }).BeginInvoke(null, null);
            }
        }

        //查询操作日志

        private void BtnSearchLog_Click(object sender, RoutedEventArgs e)
        {
            Log.Write(LogDateStart.Text);
            Log.Write(LogDateEnd.Text);
            // Uses the same range rule as the backup records: logtime is at or after the start
            // date at 00:00 and before the day after the end date, newest first.
            if (string.IsNullOrEmpty(LogDateStart.Text))
            {
                LogDateStart.SelectedDate = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            }
            if (string.IsNullOrEmpty(LogDateEnd.Text))
            {
                LogDateEnd.SelectedDate = DateTime.Today;
            }

            Log.Write("重置后时间：" + LogDateStart.Text);
            Log.Write("重置后时间：" + LogDateEnd.Text);

            var startTime = Convert.ToDateTime(LogDateStart.Text).Date.ToString("yyyy-MM-dd HH:mm:ss");
            var endTime = Convert.ToDateTime(LogDateEnd.Text).AddDays(1).Date.ToString("yyyy-MM-dd HH:mm:ss");
            var dt = DataBase.ExecuteDataTable(string.Format("SELECT * FROM logs WHERE logtime >= '{0}' AND logtime < '{1}' ORDER BY logtime DESC", startTime, endTime));

            LogDataList.Clear();
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    LogDataMode mode = new LogDataMode();
                    mode.LogTime = dt.Rows[i]["logtime"].ToString();
                    mode.Content = dt.Rows[i]["content"].ToString();
                    LogDataList.Add(mode);
                }
                LogDataGrid.ItemsSource = LogDataList;
            }
        }

        private void BtnSelectDirectory_Click(object sender, RoutedEventArgs e)
        {
        }

        private void cmboxBackupTimeInterval_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Saves the choice with the codes initialData reads ("0", "1", "2", "3", "6"). Stop
            // followed by Start makes the next tick come one full interval after the change.
            if (cmboxBackupTimeInterval.SelectedValue != null)
            {
                if (cmboxBackupTimeInterval.SelectedValue.ToString().Equals("不自动备份"))
                {
                    AppInfo.Set("backupTimeInterval", "0");
                    disTimer.Stop();
                    Log.Write("停止计时 " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                }
                else
                {
                    disTimer.Stop();
                    if (cmboxBackupTimeInterval.SelectedValue.ToString().Equals("一个小时"))
                    {
                        AppInfo.Set("backupTimeInterval", "1");
                        disTimer.Interval = new TimeSpan(0, 1, 0, 0);
                        Log.Write("设置自动备份间隔为一小时 " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                    }
                    else if (cmboxBackupTimeInterval.SelectedValue.ToString().Equals("两个小时"))
                    {
                        AppInfo.Set("backupTimeInterval", "2");
                        disTimer.Interval = new TimeSpan(0, 2, 0, 0);
                        Log.Write("设置自动备份间隔为两小时 " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                    }
                    else if (cmboxBackupTimeInterval.SelectedValue.ToString().Equals("三个小时"))
                    {
                        AppInfo.Set("backupTimeInterval", "3");
                        disTimer.Interval = new TimeSpan(0, 3, 0, 0);
                        Log.Write("设置自动备份间隔为三小时 " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                    }
                    else if (cmboxBackupTimeInterval.SelectedValue.ToString().Equals("六个小时"))
                    {
                        AppInfo.Set("backupTimeInterval", "6");
                        disTimer.Interval = new TimeSpan(0, 6, 0, 0);
                        Log.Write("设置自动备份间隔为六小时 " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                    }
                    disTimer.Tick -= new EventHandler(disTimer_Tick);
                    disTimer.Tick += new EventHandler(disTimer_Tick);
                    disTimer.Start();
                    Log.Write("重新开始计时 " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                }
            }
            // Marked handled so the event does not bubble to
            // TabCPITaxCloudBackup_SelectionChanged.
            e.Handled = true;
        }

        private void RestoreToPrerestoreData_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// 文件夹压缩
        /// </summary>
        /// <param name="DirectoryToZip">要压缩的文件夹路径</param>
        /// <param name="ZipedPath">压缩文件的输出路径</param>
        /// <param name="ZipedFileName">压缩文件的名称(如果该值为空字符串，压缩文件的名称则为要压缩的文件夹名称)</param>
        /// <param name="IsEncrypt">是否加密，默认的密码是 "xacs"</param>
        public static void ZipDirectory(string DirectoryToZip, string ZipedPath, string ZipedFileName = "", bool IsEncrypt = false)
        {
            //判断要压缩的文件夹是否存在
            if (!Directory.Exists(DirectoryToZip))
            {
                // A missing source folder throws before any archive file is created.
                throw new FileNotFoundException("指定的目录: " + DirectoryToZip + " 不存在!");
            }

            // The archive goes to ZipedPath\<name>.zip, or <folder name>.zip when no name is
            // given, and File.Create overwrites an existing file. Entries are relative to
            // DirectoryToZip, so the folder itself is not a top-level entry.
            string zipFileName = string.IsNullOrEmpty(ZipedFileName) ? ZipedPath + "\\" + new DirectoryInfo(DirectoryToZip).Name + ".zip" : ZipedPath + "\\" + ZipedFileName + ".zip";
            using (FileStream ZipFile = File.Create(zipFileName))
            {
                using (ZipOutputStream OutputStream = new ZipOutputStream(ZipFile))
                {
                    // IsEncrypt sets a fixed password on the stream. The backups in this file zip
                    // without it, which matches the empty password ReductionData passes to UnZip.
                    if (IsEncrypt)
                    {
                        OutputStream.Password = "xacs";
                    }

                    ZipSetp(DirectoryToZip, OutputStream, "");
                }
            }
        }

        private static void ZipSetp(string strDirectory, ZipOutputStream s, string parentPath)
        {
            // Recursive worker in which parentPath is the entry prefix built from folder names, so
            // tempdata\Data\x\a.db becomes entry "Data\x\a.db". A folder with no files adds no
            // entry, so it does not reappear on extraction.
            if (strDirectory[strDirectory.Length - 1] != Path.DirectorySeparatorChar)
            {
                strDirectory += Path.DirectorySeparatorChar;
            }

            ICSharpCode.SharpZipLib.Checksum.Crc32 crc = new ICSharpCode.SharpZipLib.Checksum.Crc32();
            string[] filenames = Directory.GetFileSystemEntries(strDirectory);

            foreach (string file in filenames)
            {
                if (System.IO.Directory.Exists(file)) // 如果是目录采用递归的方法
                {
                    string pPath = parentPath;

                    pPath += file.Substring(file.LastIndexOf("\\") + 1);
                    pPath += "\\";

                    ZipSetp(file, s, pPath);
                }
                else
                {
                    using (FileStream fs = File.OpenRead(file))
                    {
                        // Each file is read whole into memory so its CRC and size can be set on
                        // the entry before the entry is written.
                        byte[] buffer = new byte[fs.Length];

                        fs.Read(buffer, 0, buffer.Length);

                        string entryName = parentPath + file.Substring(file.LastIndexOf("\\") + 1);

                        ZipEntry entry = new ZipEntry(entryName);

                        entry.DateTime = DateTime.Now;

                        entry.Size = fs.Length;

                        fs.Close();

                        crc.Reset();

                        crc.Update(buffer);

                        entry.Crc = crc.Value;

                        s.PutNextEntry(entry);

                        s.Write(buffer, 0, buffer.Length);
                    }
                }
            }
        }


        /// <summary>
        /// 解压Zip
        /// </summary>
        /// <param name="ZipFile">被解压的Zip</param>
        /// <param name="TargetDirectory">要解压到的文件夹</param>
        /// <param name="Password">密码</param>
        /// <param name="OverWrite">是否覆盖已存在的文件</param>
        public static void UnZip(string ZipFile, string TargetDirectory, string Password, bool OverWrite = true)
        {
            //判断要解压到的目标文件夹是否存在
            if (!Directory.Exists(TargetDirectory))
            {
                throw new FileNotFoundException("指定的目录: " + TargetDirectory + " 不存在!");
            }

            //保证文件夹路径最后的"\"标记,如果不是"\"结尾,则给予添加
            if (!TargetDirectory.EndsWith("\\"))
            {
                TargetDirectory += "\\";
            }
            // Full path of the target, used to skip any entry whose resolved folder or file would
            // land outside it, such as one named "..\x.db".
            string targetRoot = Path.GetFullPath(TargetDirectory);

            //读取Zip文件,ZipInputStream和ZipOutputStream是分别用于解压和压缩文件的.
            using (ZipInputStream inputStream = new ZipInputStream(File.OpenRead(ZipFile)))
            {
                inputStream.Password = Password;

                ZipEntry theEntry;

                //GetNextEntry是获取Zip文件的内容,如果存在文件夹也起获取的功能(貌似).
                while ((theEntry = inputStream.GetNextEntry()) != null)
                {
                    string directoryName = "";
                    string pathToZip = "";

                    //取得压缩文件中目录的路径，如果路径非空，那么将会在目标位置新建目录.
                    pathToZip = theEntry.Name;
                    // For entry "Data\a.db", directoryName is "Data\" and fileName is "a.db". A
                    // folder entry has an empty file name and only creates the folder.
                    if (pathToZip != "")
                        directoryName = Path.GetDirectoryName(pathToZip) + "\\";


                    //取得文件的真实名
                    string fileName = Path.GetFileName(pathToZip);

                    //条目路径必须位于目标目录之内
                    string entryDirectory = Path.GetFullPath(TargetDirectory + directoryName);
                    if (!entryDirectory.StartsWith(targetRoot, StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }
                    if (fileName != "" && !Path.GetFullPath(TargetDirectory + directoryName + fileName).StartsWith(targetRoot, StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }

                    //在目标目录中新建目录.
                    Directory.CreateDirectory(TargetDirectory + directoryName);

                    //下面是读取压缩文件，并将里面的内容写入指定文件的代码
                    if (fileName != "")
                    {
                        // With OverWrite false, an existing file is kept and the entry's data is
                        // not written.
                        if ((File.Exists(TargetDirectory + directoryName + fileName) && OverWrite) || (!File.Exists(TargetDirectory + directoryName + fileName)))
                        {
                            using (FileStream outStream = File.Create(TargetDirectory + directoryName + fileName))
                            {
                                int size = 2048;

                                byte[] buffer = new byte[2048];

                                // Reads the current entry in 2048-byte chunks until Read returns 0
                                // at the end of the entry.
                                while (true)
                                {
                                    size = inputStream.Read(buffer, 0, buffer.Length);

                                    if (size > 0)
                                        outStream.Write(buffer, 0, size);
                                    else
                                    {
                                        break;
                                    }
                                }

                                outStream.Close();
                            }
                        }
                    }
                }

                inputStream.Close();
            }
        }


        /// <summary>
        /// 将文件夹及子文件拷贝至指定路径【保留拷贝对象名称】
        /// </summary>
        /// <param name="srcPath"></param>
        /// <param name="destDir"></param>
        public void CopyFilesToDirKeepSrcDirName(string srcPath, string destDir)
        {
            // Copies a folder as a child of destDir, so C:\a\Data into D:\b gives D:\b\Data; a
            // file is copied into destDir.
            if (Directory.Exists(srcPath))
            {
                // 指定路径是文件夹, 直接拷贝至目标文件夹
                DirectoryInfo directoryInfo = new DirectoryInfo(srcPath);

                CopyDirectory(srcPath, destDir + "\\" + directoryInfo.Name);
            }
            else
            {
                // 指定路径是文件, 拷贝文件至目标文件夹内
                CopyFile(srcPath, destDir);
            }
        }

        /// <summary>
        /// 将文件夹及子文件拷贝至指定路径
        /// </summary>
        /// <param name="srcPath">被拷贝文件</param>
        /// <param name="destDir">拷贝目标文件夹</param>
        public void CopyFilesToDir(string srcPath, string destDir)
        {
            // Merges a folder's contents into destDir, so C:\a\Data into D:\b fills D:\b itself,
            // overwriting same-named files and keeping the others. A file path is copied into
            // destDir, and a path that is neither does nothing.
            if (Directory.Exists(srcPath))
            {
                // 指定路径是文件夹, 直接拷贝至目标文件夹
                CopyDirectory(srcPath, destDir);
            }
            else
            {
                // 指定路径是文件, 拷贝文件至目标文件夹内
                CopyFile(srcPath, destDir);
            }
        }

        /// <summary>
        /// 将文件夹及子文件拷贝至指定路径,并替换
        /// </summary>
        /// <param name="srcDir">被拷贝文件</param>
        /// <param name="destDir">拷贝目标文件夹</param>
        private void CopyDirectory(string srcDir, string destDir)
        {
            // Refuses a destination inside the source, checked case-insensitively by prefix,
            // because the recursion would copy its own output; C:\a into C:\a\b throws. A missing
            // source returns without copying.
            DirectoryInfo driSrc = new DirectoryInfo(srcDir);
            DirectoryInfo driDest = new DirectoryInfo(destDir);

            //复制源文件路径不用包含复制目标文件夹
            if (driDest.FullName.StartsWith(driSrc.FullName, StringComparison.CurrentCultureIgnoreCase)) //StringComparison.CurrentCultureIgnoreCase忽略大小写比较
            {
                //禁止把源文件夹拷贝至目标路径或复制到自己本身中 
                throw new Exception("cannot copy parent to child directory.");
            }

            // 判断源目录是否存在
            if (!driSrc.Exists)
            {
                return;
            }

            // 如果目标目录不存在则新创建
            if (!driDest.Exists)
            {
                driDest.Create();
            }

            // 拷贝源目录中包含的文件
            FileInfo[] files = driSrc.GetFiles();
            for (int i = 0; i < files.Length; i++)
            {
                CopyFile(files[i].FullName, driDest.FullName);
            }

            //递归循环复制文件夹
            DirectoryInfo[] dirs = driSrc.GetDirectories();
            // Subfolders are copied recursively into same-named subfolders of the destination,
            // which CopyDirectory creates as needed.
            for (int i = 0; i < dirs.Length; i++)
            {
                CopyDirectory(dirs[i].FullName, driDest.FullName + "\\" + dirs[i].Name);
            }
        }

        /// <summary>
        /// 拷贝文件至目标文件夹,并替换
        /// </summary>
        /// <param name="srcFile">拷贝源文件</param>
        /// <param name="destDir">拷贝目标路径</param> 
        private void CopyFile(string srcFile, string destDir)
        {
            // A missing source returns without copying. The destination folder is created if
            // needed, and a same-named file is overwritten.
            DirectoryInfo driDest = new DirectoryInfo(destDir);
            string fileName = Path.GetFileName(srcFile);

            if (!File.Exists(srcFile))
            {
                return;
            }

            // 如果目标目录不存在则新创建
            if (!driDest.Exists)
            {
                driDest.Create();
            }

            File.Copy(srcFile, driDest.FullName + "\\" + fileName, true);
        }

        /// <summary>
        /// 删除文件夹中的所有文件
        /// </summary>
        /// <param name="srcPath">被删除的文件</param>     
        private void DelectDirectory(string srcPath)
        {
            // Deletes every file and subfolder in srcPath but keeps srcPath itself, so the staging
            // and temp folders stay in place for the next copy.
            DirectoryInfo di = new DirectoryInfo(srcPath);

            FileSystemInfo[] fileSysteminfos = di.GetFileSystemInfos();

            foreach (FileSystemInfo fsi in fileSysteminfos)
            {
                if (fsi is DirectoryInfo)
                {
                    DirectoryInfo dir = new DirectoryInfo(fsi.FullName);
                    dir.Delete(true);
                }
                else
                {
                    File.Delete(fsi.FullName);
                }
            }
        }

        /// <summary>
        /// 获取文件夹中最新创建的文件夹
        /// </summary>
        /// <param name="path">文件路径</param> 
        /// <returns></returns>
        private string GetLastFolder(string path)
        {
            // Picks the subfolder with the greatest name by string comparison. For the
            // yyyy-MM-dd-HH-mm-ss names that ReductionData creates, that is the newest; it returns
            // "" when there are no subfolders.
            DirectoryInfo root = new DirectoryInfo(path + "\\");
            DirectoryInfo[] dic = root.GetDirectories();
            string strMax = "";
            string strLastFolder = "";
            foreach (DirectoryInfo di in dic)
            {
                if (strMax.CompareTo(di.Name) < 0)
                {
                    strMax = di.Name;
                    strLastFolder = di.FullName;
                }
            }
            return strLastFolder;
        }

        /// <summary>
        /// 将大小字节换成KB、M、G
        /// </summary>
        /// <param name="Size">文件大小字节</param> 
        /// <returns></returns>
        private string CountSize(Int64 Size)
        {
            // The thresholds are 1024, 1048576 and 1073741824 bytes. For example, 1023 gives
            // "1023.00 Byte", 1536 gives "1.50 KB" and 1572864 gives "1.50 M".
            string m_strSize = "";
            Int64 FactSize = 0;
            FactSize = Size;
            if (FactSize < 1024.00)
                m_strSize = FactSize.ToString("F2") + " Byte";
            else if (FactSize >= 1024.00 && FactSize < 1048576)
                m_strSize = (FactSize / 1024.00).ToString("F2") + " KB";
            else if (FactSize >= 1048576 && FactSize < 1073741824)
                m_strSize = (FactSize / 1024.00 / 1024.00).ToString("F2") + " M";
            else if (FactSize >= 1073741824)
                m_strSize = (FactSize / 1024.00 / 1024.00 / 1024.00).ToString("F2") + " G";
            return m_strSize;
        }

        /// <summary>
        /// 获取个税代扣代缴客户端安装路径
        /// </summary>
        /// <returns></returns>
        private string GetTaxDirectory()
        {
            // Looks for an uninstall entry whose DisplayName is exactly 自然人电子税务局（扣缴端） and returns
            // its InstallLocation, or "" if that value is absent. Without a match it falls back to
            // the single-id lookup.
            using (RegistryKey uninstallNode = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Uninstall", false))
            {
                if (uninstallNode != null)
                {
                    foreach (var subKeyName in uninstallNode.GetSubKeyNames())
                    {

                        using (RegistryKey subKey = uninstallNode.OpenSubKey(subKeyName, false))
                        {
                            if (subKey != null)
                            {
                                var subDisplayName = subKey.GetValue("DisplayName", "").ToString();

                                if (subDisplayName.Equals("自然人电子税务局（扣缴端）"))
                                {
                                    string InstallLocation = subKey.GetValue("InstallLocation", "").ToString();

                                    return InstallLocation;
                                }
                            }
                        }
                    }
                }
            }
            return GetInstallPath("22660100010000_is1");

        }

        private string GetInstallPath(string id)
        {
            // Reads the WOW6432Node key first and the native key when the first gives nothing. It
            // returns "" when both keys are missing.
            object InstallLocation = Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\WOW6432Node\Microsoft\Windows\CurrentVersion\Uninstall\" + id, "InstallLocation", "");
            if (InstallLocation == null || string.IsNullOrEmpty(InstallLocation.ToString()))
                InstallLocation = Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\" + id, "InstallLocation", "");
            return InstallLocation == null ? "" : InstallLocation.ToString();
        }

        //上传文件数据
        private void uploadFile(string filepath, string filename, string fielSize)
        {
            // Uploads filepath\filename.zip to /UserID/filename.zip. Progress from the client's
            // setNextId event is shown with an M suffix, but only while a backup flag is set.
            // Errors are logged and rethrown to the backup's catch.
            try
            {

                UpYunClient client = UpYunClient.FromSettings();
                client.setNextId += (int id) =>
                {
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        if (isManual || isAutomatic)
                        {
                            TextBUploadTips.Text = "正在上传备份文件,总计:" + fielSize + ",已上传" + id.ToString() + "M";
                        }
                    }), new object[] { });
                };
                var filePath = filepath + "\\" + filename + ".zip";
                var savePath = "/" + UserID + "/" + filename + ".zip";
                Log.Info("正在上传备份文件,总计:" + fielSize + ",已上传" + this.id.ToString() + "M");
                client.UpLoadFile(filePath, savePath);
            }
            catch (Exception e)
            {
                Log.Error(e.Message);
                throw e;
            }
        }

        private void downloadFile(string filename, string savePath, Action<long> Progress)
        {
            try
            {
                UpYunClient client = UpYunClient.FromSettings();
                // Writes the cloud file /UserID/filename to savePath\filename. OpenOrCreate does
                // not truncate, but ReductionData empties the folder first, so the file starts
                // empty. The caller treats Progress values as byte counts.
                using (FileStream fileStream = new FileStream(savePath + "\\" + filename, FileMode.OpenOrCreate, FileAccess.Write))
                {
                    client.DownFile("/" + UserID + "/" + filename, fileStream, Progress);
                }
            }
            catch (Exception e)
            {
                Log.Error(e.Message);
                throw e;
            }
        }

        private void delete_Click(object sender, RoutedEventArgs e)
        {
            // Deletes all but the last five entries of the cloud listing, on the UI thread,
            // showing one message box per file. With eight entries, indexes 0 to 2 are deleted;
            // five or fewer entries delete nothing.
            UpYunClient client = UpYunClient.FromSettings();

            UPResponse nextIdRespons = client.DirList("/" + UserID);
            JavaScriptArray fileInfos = (JavaScriptArray)nextIdRespons.JSONData["files"];
            for (int i = 0; i < fileInfos.Count - 5; i++)
            {
                JavaScriptObject mode = (JavaScriptObject)fileInfos[i];
                string fileName = mode["name"].ToString();
                client.DeleteFile("/" + UserID + "/" + fileName);
                CustomMessageBox.Show(fileName + "删除成功", "提示", MessageBoxButton.OK, MessageBoxImage.Information);
            }
        }

    }
}
