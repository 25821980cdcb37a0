/*
 * Mirrors local report archives to cloud storage and lets the user browse them. At startup the
 * window checks the bound companies, then a thread-pool delegate lists this computer's cloud
 * folder. When that folder has files, GetCloudFiles reads the user's two-level folder tree into
 * cloudbackupList; on a 404 error, matched local .dll files are zipped and uploaded instead.
 * Picking a company fills Cmb_Data from that tree. Picking a backup downloads and unzips it under
 * tempdata, opens the extracted file as SQLite through the shared DataBase.CONN, and fills the
 * year list and ReportDataGrid. Background work posts its UI updates through
 * Dispatcher.BeginInvoke.
 */
using PersonalIncomeTaxDataBackup;
using TomatoClock;
using SOLMEREN.Tools;
using HandyControl.Controls;
using ICSharpCode.SharpZipLib.Checksum;
using ICSharpCode.SharpZipLib.Zip;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Threading;

namespace ReportHistoryQuery
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : HandyControl.Controls.BlurWindow
    {
        #region 保存数据的文件夹路径
        /// <summary>
        /// Set once by GetFileSavePath in the constructor. It stays empty when no fixed drive has a
        /// root-level SOLMERENHelper folder, and GetCorrespondenceInfo, GetReportDataByNsrxx and
        /// uploadReportData then skip all local work. Its *.solmeren files hold the company index,
        /// and its dll subfolder holds the per-company files that get zipped.
        /// </summary>
        private string dirPath4K = "";
        #endregion

        #region 根据填入的纳税人识别号匹配当前企业信息

        /// <summary>
        /// Companies bound to the user, deserialized from Vars.NsrxxList in the constructor; the
        /// process exits when it is empty. It feeds the search popup and is the list
        /// uploadReportData matches local index entries against.
        /// </summary>
        private List<Nsrxx> BindingNsrxx = new List<Nsrxx>();

        /// <summary>
        /// Company last clicked in the popup, replaced by that row's DataContext in
        /// StackpanelNsrxxItem_MouseLeftButtonDown.
        /// </summary>
        private Nsrxx SelectedNsr = new Nsrxx();

        /// <summary>
        /// Filtered copy of BindingNsrxx kept in step with ListBoxNsrxxList; initialNsrxxPopup
        /// clears and rebuilds both on every refilter.
        /// </summary>
        private List<Nsrxx> NsrxxList = new List<Nsrxx>();
        #endregion

        #region 从4K获取的申报表存档数据
        //企业基本信息
        private List<Tuple<string, string, string>> CorrespondenceInfoList = new List<Tuple<string, string, string>>();

        /// <summary>
        /// Top-level cloud folders under the user's root, each carrying its files in NsrReportList.
        /// GetCloudFiles rebuilds it from scratch on a background thread, and the two
        /// initialCloudBackupDataGrid methods read it on the UI thread.
        /// </summary>
        private List<CloudbackupMode> cloudbackupList = new List<CloudbackupMode>();

        /// <summary>
        /// 最后一层被选择的企业及时间数据集合
        /// </summary>
        private List<CloudbackupMode> leafcloudbackupList = new List<CloudbackupMode>();

        //表的json数据
        private List<CloudReportDataMode> CloudReportDataList = new List<CloudReportDataMode>();

        /// <summary>
        /// GetReportDataByNsrxx sets this true on entry and clears it only after a local file was
        /// zipped, uploaded and the tree refetched; initialCloudBackupDataGrid shows its not-found
        /// entry while it is still true afterwards.
        /// </summary>
        private bool isCanExecuteNext = false;
        #endregion

        /// <summary>
        /// Path of the extracted SQLite file currently shown; frm_ReturnValueEvet sets it,
        /// BtnQueryReport_Click queries it again and WinView receives it.
        /// </summary>
        private string finalfilepath = "";
        /// <summary>
        /// Identifier taken from the text before the first '-' of the downloaded zip name and used
        /// as the NSRSBH filter in every SBXX query.
        /// </summary>
        private string NSRSBH = "";
        /// <summary>
        /// Name of the company picked in the popup, handed to WinView.
        /// </summary>
        private string NSRMC = "";
        /// <summary>
        /// DecryptDES uses the UTF-8 bytes of this string as the DES key. DES accepts only an
        /// 8-byte key; with any other length, CreateDecryptor throws and DecryptDES falls back to
        /// returning its input.
        /// </summary>
        private string Key = "YOUR_KEY";
        /// <summary>
        /// Eight bytes used as the DES initialization vector in DecryptDES, matching the 8-byte DES
        /// block size.
        /// </summary>
        private byte[] Keys = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

        /// <summary>
        /// Distinct years from the opened archive, newest first, rebuilt by frm_ReturnValueEvet and
        /// copied into CmbIncomeYear.
        /// </summary>
        private List<string> IncomeYearList = new List<string>();

        /// <summary>
        /// Order matters here. The XAML must be loaded before controls and resources are touched,
        /// and both checks end the process before any cloud call. initialCloudFiles returns at once
        /// because its work runs on a thread-pool delegate.
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();

            // Stays read-only until frm_ReturnValueEvet has filled it with the years of an opened
            // archive.
            CmbIncomeYear.IsReadOnly = true;

            #region  保存文件夹路径计算
            dirPath4K = GetFileSavePath();
            #endregion

            #region 获取本地已下载的企业数据
            BindingNsrxx = JavaScriptConvert.DeserializeObject<List<Nsrxx>>(Vars.NsrxxList);
            ChangeSkinColor(Vars.Color);
            if (string.IsNullOrEmpty(Vars.UserId))
            {
                CustomMessageBox.Show("获取不到用户信息，将退出程序", "提示", MessageBoxButton.OK, MessageBoxImage.Error);
                // Environment.Exit ends the process immediately, so nothing after it in the
                // constructor runs when there is no user id.
                Environment.Exit(0);
            }

            // A user with no bound companies has nothing to pick in the popup, so the process ends
            // here too.
            if (BindingNsrxx.Count <= 0)
            {
                CustomMessageBox.Show("该用户没有绑定企业信息，将退出程序", "提示", MessageBoxButton.OK, MessageBoxImage.Error);
                Environment.Exit(0);
            }
            #endregion

            //异步调用
            //帐户数据转到云上

            //从云磁盘拉取数据

            initialCloudFiles();

        }

        #region 窗口设计
        /// <summary>
        /// Handles a left press on the custom title area. A double click toggles between maximized
        /// and normal. A single press drags the window and closes the company popup, which would
        /// otherwise stay open at its old screen position while the window moves.
        /// </summary>
        private void Move(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                if (e.ClickCount > 1)
                {
                    WindowState = WindowState == WindowState.Maximized ? WindowState.Normal : WindowState.Maximized;
                }
                else
                {
                    // DragMove requires the left button to be down, which the outer check ensures;
                    // it returns when the button is released, so the popup is closed after the
                    // drag ends.
                    DragMove();
                    e.Handled = true;
                    if (PopupNsrxxList.IsOpen == true)
                    {
                        PopupNsrxxList.IsOpen = false;
                    }
                }
            }
        }

        /// <summary>
        /// 窗口状态发生改变时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_StateChanged(object sender, EventArgs e)
        {
            // Keeps exactly one of the Max and Normal buttons visible. A minimized state matches
            // neither branch, so the buttons keep showing the state the window had before it was
            // minimized.
            if (WindowState == WindowState.Normal)
            {
                Normal.Visibility = Visibility.Collapsed;
                Max.Visibility = Visibility.Visible;
            }

            else if (WindowState == WindowState.Maximized)
            {
                Max.Visibility = Visibility.Collapsed;
                Normal.Visibility = Visibility.Visible;
            }

        }

        private void Min_Click(object sender, RoutedEventArgs e)
        {
            WindowState = WindowState.Minimized;
        }

        /// <summary>
        /// The visibility swap repeats what Window_StateChanged does for Maximized, so the buttons
        /// are right even before the event arrives.
        /// </summary>
        private void Max_Click(object sender, RoutedEventArgs e)
        {
            WindowState = WindowState.Maximized;
            Max.Visibility = Visibility.Collapsed;
            Normal.Visibility = Visibility.Visible;
        }

        private void Normal_Click(object sender, RoutedEventArgs e)
        {
            WindowState = WindowState.Normal;
            Normal.Visibility = Visibility.Collapsed;
            Max.Visibility = Visibility.Visible;
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            // Only OK ends the process; Cancel leaves the window open. Environment.Exit also stops
            // any background delegate that is still uploading or downloading.
            MessageBoxResult result = CustomMessageBox.Show("确定退出吗?", "提示", MessageBoxButton.OKCancel, MessageBoxImage.Information);
            if (result == MessageBoxResult.OK)
            {
                Environment.Exit(0);
            }
        }

        /// <summary>
        /// 主题换肤服务
        /// </summary>
        /// <param name="color"></param>
        private void ChangeSkinColor(string color)
        {
            // A null or empty name becomes red, which selects Skins.Hong. Any other name outside
            // the six cases falls to the default branch and gets Skins.Qing.
            if (string.IsNullOrEmpty(color))
            {
                color = "红色";
            }

            Dictionary<string, System.Windows.Media.Color> skin = new Dictionary<string, System.Windows.Media.Color>()
                {
                    { "灰色",System.Windows.Media.Color.FromRgb(223,225,230)},
                    { "青色",System.Windows.Media.Color.FromRgb(71, 192, 235)},
                    { "红色",System.Windows.Media.Color.FromRgb(255,64,64)},
                    { "绿色" , System.Windows.Media.Color.FromRgb(62, 208, 173)},
                    { "黄色" , System.Windows.Media.Color.FromRgb(255, 207, 72)},
                    { "紫色",System.Windows.Media.Color.FromRgb(198, 83, 255)}
                };

            Dictionary<string, System.Windows.Media.Color> skinColor;
            switch (color.ToString())
            {
                case "灰色":
                    {
                        skinColor = Skins.Hui;
                        break;
                    }
                case "青色":
                    {
                        skinColor = Skins.Qing;
                        break;
                    }
                case "红色":
                    {
                        skinColor = Skins.Hong;
                        break;
                    }
                case "绿色":
                    {
                        skinColor = Skins.Lv;
                        break;
                    }
                case "黄色":
                    {
                        skinColor = Skins.Huang;
                        break;
                    }
                case "紫色":
                    {
                        skinColor = Skins.Zi;
                        break;
                    }
                default:
                    {
                        skinColor = Skins.Qing;
                        break;
                    }
            }
            //默认使用红色皮肤
            foreach (var keypair in skinColor)
            {
                // Each key of the chosen Skins dictionary is stored as an application-wide
                // resource holding a new SolidColorBrush. Elements that refer to these keys with
                // DynamicResource repaint at once.
                System.Windows.Application.Current.Resources[keypair.Key] = new System.Windows.Media.SolidColorBrush(keypair.Value);
            }
        }

        /// <summary>
        /// 获取ABCHelper所在的文件夹路径
        /// </summary>
        /// <returns></returns>
        private string GetFileSavePath()
        {
            // Scans the fixed drives formatted NTFS, FAT32 or FAT, in the order
            // DriveInfo.GetDrives returns them, and returns the first root-level SOLMERENHelper
            // folder. For example, it returns D:\SOLMERENHelper when C: has no such folder and D:
            // does. It returns an empty string when no drive has one or when the drive scan
            // throws.
            string drivePath = "";

            string letter = "";

            //获取系统盘的盘符
            string sys = Environment.GetFolderPath(Environment.SpecialFolder.System);
            letter = sys.Substring(0, 2) + "\\";

            try
            {
                //获取盘符
                DriveInfo[] drivers = DriveInfo.GetDrives();

                foreach (DriveInfo driverInfo in drivers)
                {
                    //获取固定驱动器NTFS的逻辑格式的文件系统
                    if ((driverInfo.DriveType == DriveType.Fixed) && (driverInfo.DriveFormat == "NTFS" || driverInfo.DriveFormat == "FAT32" || driverInfo.DriveFormat == "FAT"))
                    {
                        //设置ABCHelper路径，优先使用ABCHelper
                        string solmerenHelperDir = driverInfo.Name + "SOLMERENHelper";
                        // The break keeps the first match, so a folder on an earlier drive wins
                        // over any later one.
                        if (Directory.Exists(solmerenHelperDir))
                        {
                            drivePath = solmerenHelperDir;
                            break;
                        }
                        else
                        {
                            if (!driverInfo.Name.Contains(letter))
                            {
                                letter = driverInfo.Name;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged. A match always breaks out of the loop before anything
                // else can throw, so after an exception the caller gets an empty path.
                Log.Write(ex);
            }
            return drivePath;
        }

        /// <summary>
        /// 从本地获取纳税信息和企业索引
        /// </summary>
        private void GetCorrespondenceInfo()
        {
            // Reads every *.solmeren file in dirPath4K, Base64-decodes it to UTF-8 text and
            // appends one tuple per company entry to CorrespondenceInfoList. The text is split on
            // '|'; the third part, minus its first three characters, is a comma list of entries,
            // and each entry is split on ';'. Tuples are stored as (part 0, part 2, part 1), which
            // uploadReportData compares with Nsrsbh, Shxydm and Nsrmc in that order. The list is
            // appended to and is not cleared here.
            string filename = "";
            string filecontent = "";

            try
            {
                //如果地址是不空的
                if (!string.IsNullOrEmpty(dirPath4K))
                {
                    string solmerenPath = dirPath4K;
                    Log.Write("SOLMERENHelper的路径：" + solmerenPath);
                    //获取文件夹下的*.solmeren() 
                    string[] solmerenFiles = Directory.GetFiles(solmerenPath, "*.solmeren");
                    Log.Write(solmerenFiles.Length);
                    if (solmerenFiles.Length > 0)
                    {
                        foreach (var filepath in solmerenFiles)
                        {
                            filename = filepath;
                            Log.Write(filename);

                            //跟索引数据
                            string dbindex = filepath.Substring(solmerenPath.Length + 1, filepath.Length - solmerenPath.Length - 1 - 4);
                            // Each file's whole content must be Base64. Text that is not throws
                            // FormatException, which the catch below rethrows with the file name.
                            string dbcontent = Encoding.UTF8.GetString(Convert.FromBase64String(File.ReadAllText(filepath)));
                            //xxxxxx.dll|空白文件|县（市）税务分局;纳税人识别号;纳税人名称,
                            string nsrxxXX = dbcontent.Split('|')[2].Substring(3);
                            // Each comma-separated entry needs at least three ';' parts. A shorter
                            // one, including an empty entry, throws IndexOutOfRangeException and
                            // ends the whole read through the catch.
                            string[] nsrxxArray = nsrxxXX.Split(',');
                            foreach (var nsrxxstr in nsrxxArray)
                            {
                                filecontent = nsrxxstr;
                                string[] averageSplit = nsrxxstr.Split(';');
                                //稅号，机构名称，统一社会信用码（可以没有实名）
                                CorrespondenceInfoList.Add(new Tuple<string, string, string>(averageSplit[0], averageSplit[2], averageSplit[1]));
                            }
                        }
                    }
                    else
                    {
                        // This method runs on the background thread started by initialCloudFiles,
                        // so the tip is hidden and the grid re-enabled through the dispatcher
                        // before the user is told no index files exist.
                        Dispatcher.BeginInvoke(new Action(() =>
                        {
                            SPTxtBTips.Visibility = Visibility.Collapsed;
                            MainGrid.IsEnabled = true;
                            CustomMessageBox.Show("没有获取到*.abc文件,无法将4K的历史报表数据与现有企业数据对应。", "提示", MessageBoxButton.OK, MessageBoxImage.Error);
                        }));
                    }
                }
                else
                {
                    Dispatcher.BeginInvoke(new Action(() =>
                    {
                        SPTxtBTips.Visibility = Visibility.Collapsed;
                        MainGrid.IsEnabled = true;
                        CustomMessageBox.Show("本地无ABCHelper的路径，无法查询到4K的历史报表数据。", "提示", MessageBoxButton.OK, MessageBoxImage.Error);
                    }));
                }


            }
            catch (Exception ex)
            {
                // Logs the file and entry being processed, then throws a new exception carrying
                // the file name. The inner handler in initialCloudFiles catches it and shows it
                // with a restart hint.
                Log.Write("GetCorrespondenceInfo方法：" + filename + "|" + filecontent);
                Exception exnew = new Exception(filename + "：" + ex.Message);
                throw exnew;
            }
        }

        /// <summary>
        /// 查询企业数据
        /// </summary>
        /// <param name="selectNsr"></param>
        private void GetReportDataByNsrxx(Nsrxx selectNsr)
        {
            // Searches the local index files for an entry matching the selected company by name or
            // by either identifier and keeps one match. It then zips that company's .dll from the
            // dll subfolder, uploads it and refetches the cloud tree. initialCloudBackupDataGrid
            // calls it on a thread-pool delegate and reads isCanExecuteNext afterwards to decide
            // whether to show its not-found entry.
            isCanExecuteNext = true;
            // Holds at most one tuple, in the same (part 0, part 2, part 1) order as
            // CorrespondenceInfoList.
            List<Tuple<string, string, string>> matchNsr = new List<Tuple<string, string, string>>();
            if (!string.IsNullOrEmpty(dirPath4K))
            {
                //获取文件夹下的*.SOLMEREN
                string[] solmerenFiles = Directory.GetFiles(dirPath4K, "*.solmeren");
                try
                {
                    foreach (var item in solmerenFiles)
                    {
                        //跟索引数据
                        string dbindex = item.Substring(dirPath4K.Length + 1, item.Length - dirPath4K.Length - 1 - 4);
                        string dbcontent = Encoding.UTF8.GetString(Convert.FromBase64String(File.ReadAllText(item)));
                        //xxxxxx.dll|空白文件|县（市）税务分局;纳税人识别号;纳税人名称,
                        string nsrxxXX = dbcontent.Split('|')[2].Substring(3);
                        string[] nsrxxArray = nsrxxXX.Split(',');
                        foreach (var nsrxxstr in nsrxxArray)
                        {
                            string[] averageSplit = nsrxxstr.Split(';');
                            //当前选中的纳税人名称和From为D/dll下企业一致
                            if (selectNsr.Nsrmc.Equals(averageSplit[1]) || selectNsr.Nsrsbh.Equals(averageSplit[0]) || selectNsr.Nsrsbh.Equals(averageSplit[2]))
                            {
                                // Once a match is kept, an identical entry is skipped, and a
                                // different entry replaces the kept one only when its part 0 is
                                // shorter. For example, a kept part 0 of 18 characters gives way
                                // to one of 15, but a 15-character one is never replaced by an
                                // 18-character one.
                                if (matchNsr.Count == 1)
                                {
                                    //排除相同数据
                                    if (matchNsr[0].Item1.Equals(averageSplit[0]) && matchNsr[0].Item2.Equals(averageSplit[2]) && matchNsr[0].Item3.Equals(averageSplit[1]))
                                    {
                                        continue;
                                    }
                                    else//保留字数少的数据
                                    {
                                        if (matchNsr[0].Item1.Length > averageSplit[0].Length)
                                        {
                                            matchNsr.Clear();
                                            matchNsr.Add(new Tuple<string, string, string>(averageSplit[0], averageSplit[2], averageSplit[1]));
                                        }
                                    }
                                }
                                else
                                {
                                    matchNsr.Add(new Tuple<string, string, string>(averageSplit[0], averageSplit[2], averageSplit[1]));
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A malformed index file ends the scan here but keeps any match found so far,
                    // so the upload below can still run.
                    Log.Write("GetReportDataByNsrxx：" + ex.Message);
                }

                if (matchNsr.Count > 0)
                {
                    string ddname = dirPath4K + "\\dll";

                    string[] filePathList = Directory.GetFiles(ddname, "*.dll");

                    UpYunClient client = UpYunClient.FromSettings();

                    try
                    {
                        Dispatcher.BeginInvoke(new Action(() =>
                        {
                            TxtBTips.Text = "文件处理中，请稍候...";
                            SPTxtBTips.Visibility = Visibility.Visible;
                            MainGrid.IsEnabled = false;
                        }));
                        string tempZiPData = AppDomain.CurrentDomain.BaseDirectory + "tempZipData";
                        if (!Directory.Exists(tempZiPData))
                        {
                            Directory.CreateDirectory(tempZiPData);
                        }

                        // The zip and its cloud name are both '<part 0>-<selected Nsrsbh>', for
                        // example 'AAA-BBB'. When that backup is opened later, the text before the
                        // first '-' ('AAA') becomes NSRSBH.
                        string tempFilename = matchNsr[0].Item1 + "-" + selectNsr.Nsrsbh;
                        string dbfilename = matchNsr[0].Item1 + ".dll";

                        // Nothing is uploaded when the company's .dll is absent. isCanExecuteNext
                        // stays true, so the caller reports that no data was found.
                        if (File.Exists(ddname + "\\" + dbfilename))
                        {
                            // IsEncrypt is false, so the zip has no password, in line with the
                            // empty password UnZip is later called with.
                            ZipFile(ddname + "\\" + dbfilename, tempZiPData, tempFilename, false);
                            uploadFile(client, tempZiPData, tempFilename, tempFilename);

                            //上传数据之后从远端取得数据
                            GetCloudFiles();
                            // Cleared before the grid refresh is queued, so the caller skips its
                            // not-found message once this method returns.
                            isCanExecuteNext = false;
                            Dispatcher.BeginInvoke(new Action(() =>
                            {
                                // initialCloudBackupDataGridAgain is used because it never starts
                                // another local search, so refreshing here cannot loop back into
                                // this method.
                                initialCloudBackupDataGridAgain(selectNsr);
                            }));
                        }


                    }
                    catch (Exception ex)
                    {
                        // On a zip or upload failure the caller still takes its not-found path, so
                        // that message follows this error dialog.
                        isCanExecuteNext = true;
                        Dispatcher.BeginInvoke(new Action(() =>
                        {
                            Log.Write("GetReportDataByNsrxx：" + ex.Message);
                            CustomMessageBox.Show(ex.Message, "提示", MessageBoxButton.OK, MessageBoxImage.Error);
                        }));

                    }
                }
            }
        }


        /// <summary>
        /// 获取同步的数据，从云空间获取
        /// </summary>
        private void initialCloudFiles()
        {
            // Runs the startup sync off the UI thread. If this computer's cloud folder lists any
            // file, the whole user tree is loaded through GetCloudFiles. If an empty listing comes
            // back, nothing is loaded and cloudbackupList stays empty. When the listing throws
            // with "404" in the message, the local index is read and uploaded if it has entries.
            // Other errors are only shown.
            Action a = () =>
            {
                try
                {
                    Dispatcher.BeginInvoke(new Action(() =>
                    {
                        TxtBTips.Text = "从服务器获取历史数据...";
                        SPTxtBTips.Visibility = Visibility.Visible;
                        MainGrid.IsEnabled = false;
                    }));
                    //直接操作隔离,如果没有报表着向服务器传送报表
                    UpYunClient client = UpYunClient.FromSettings();
                    // The path is /4KReport/<user id>/<computer name>. uploadFile writes into the
                    // same per-computer folder, while GetCloudFiles reads every folder under the
                    // user.
                    UPResponse res = client.DirList("/4KReport/" + Vars.UserId + "/" + SystemInformation.ComputerName + "");
                    JavaScriptArray ja = ((Dictionary<string, object>)res.JSONData)["files"] as JavaScriptArray;
                    if (ja.Count > 0)
                    {
                        GetCloudFiles();
                    }
                    Dispatcher.BeginInvoke(new Action(() =>
                    {
                        SPTxtBTips.Visibility = Visibility.Collapsed;
                        MainGrid.IsEnabled = true;
                    }));
                }
                catch (Exception ex)
                {
                    try
                    {
                        String errorstr = "从云获取数据出错：" + ex.Message.Replace("'", "");
                        //显示文件夹不存在
                        if (errorstr.Contains("404"))
                        {
                            //不弹出来了，弹出来会显得报表历史数据不准确，因为还未有上传数据
                            errorstr = "还未有备份数据。";
                            // Only this branch reads local files, so local data is uploaded only
                            // when the listing of this computer's folder reports 404.
                            Log.Write(errorstr);
                            //从本地获取报表数据，保存到服务器
                            GetCorrespondenceInfo();
                            // Entries come only from GetCorrespondenceInfo above; when it finds no
                            // path or no index files, it has already hidden the tip and re-enabled
                            // the grid.
                            if (CorrespondenceInfoList.Count > 0)
                            {
                                //保存到云
                                uploadReportData();
                            }

                        }
                        else
                        {
                            Dispatcher.BeginInvoke(new Action(() =>
                        {
                            Log.Write(errorstr);
                            SPTxtBTips.Visibility = Visibility.Collapsed;
                            CustomMessageBox.Show(errorstr, "提示", MessageBoxButton.OK, MessageBoxImage.Information);
                        }));

                        }


                    }
                    catch (Exception ex1)
                    {
                        // Reached when GetCorrespondenceInfo rethrows or uploadReportData throws
                        // outside its own catch. The grid is re-enabled and the user is asked to
                        // restart the program.
                        Dispatcher.BeginInvoke(new Action(() =>
                        {
                            Log.Write(ex1);
                            SPTxtBTips.Visibility = Visibility.Collapsed;
                            MainGrid.IsEnabled = true;
                            CustomMessageBox.Show(ex1.Message + " 请重新启动程序完成初始化。", "提示", MessageBoxButton.OK, MessageBoxImage.Information);
                        }));
                    }

                }
            };
            // Action.BeginInvoke queues the delegate on a thread-pool thread and returns at once,
            // so the constructor finishes before any cloud call completes.
            a.BeginInvoke(null, null);
        }


        /// <summary>
        /// 从服务端获取备份文件
        /// </summary>
        private void GetCloudFiles()
        {
            // Rebuilds cloudbackupList from two levels of cloud listings. There is one entry per
            // folder under /4KReport/<user id>, and its NsrReportList holds one child per file in
            // that folder, with name, size, time and the parent folder name in UpperlevelName. It
            // costs one listing call for the root plus one per folder. Failures are only logged,
            // leaving the folders read before the failure.
            try
            {
                cloudbackupList.Clear();
                UpYunClient client = UpYunClient.FromSettings();

                //获取用户下面的文件夹上次最近修改的文件夹
                UPResponse res = client.DirList("/4KReport/" + Vars.UserId + "");
                JavaScriptArray ja = ((Dictionary<string, object>)res.JSONData)["files"] as JavaScriptArray;
                // last_modified is read as seconds added to the Unix epoch converted to local
                // time, then formatted as yyyy-MM-dd HH:mm:ss. For example, a value of 3600 lands
                // one hour after that local epoch.
                DateTime dt = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));


                for (int i = 0; i < ja.Count; i++)
                {
                    JavaScriptObject jo = ja[i] as JavaScriptObject;
                    string name = ((Dictionary<string, object>)(jo))["name"].ToString();
                    CloudbackupMode f = new CloudbackupMode
                    {
                        BackupTime = dt.AddSeconds(Convert.ToInt64(((Dictionary<string, object>)(jo))["last_modified"])).ToString("yyyy-MM-dd HH:mm:ss"),
                        Name = name,
                        NsrReportList = new List<CloudbackupMode>()
                    };
                    //再次获取最底层文件夹
                    UPResponse detailsRes = client.DirList("/4KReport/" + Vars.UserId + "/" + name + "");
                    JavaScriptArray djs = ((Dictionary<string, object>)detailsRes.JSONData)["files"] as JavaScriptArray;

                    for (int j = 0; j < djs.Count; j++)
                    {
                        JavaScriptObject djo = djs[j] as JavaScriptObject;
                        string time = dt.AddSeconds(Convert.ToInt64(((Dictionary<string, object>)(djo))["last_modified"])).ToString("yyyy-MM-dd HH:mm:ss");
                        CloudbackupMode nsr = new CloudbackupMode
                        {
                            BackupTime = time,
                            Name = ((Dictionary<string, object>)(djo))["name"].ToString(),
                            UpperlevelName = f.Name,
                            Length = ((Dictionary<string, object>)(djo))["length"].ToString()
                        };

                        f.NsrReportList.Add(nsr);
                    }
                    // A folder is added only after all its files have been read, so a failing
                    // detail listing drops that folder and every later one.
                    cloudbackupList.Add(f);
                }

            }
            catch (Exception ex)
            {
                Log.Write("GetCloudFiles：" + ex.Message);
            }
        }

        /// <summary>
        /// 初始化企业时间下拉框
        /// </summary>
        /// <param name="selectNsr"></param>
        private void initialCloudBackupDataGrid(Nsrxx selectNsr)
        {
            // Fills Cmb_Data with each cloud folder that holds a file whose name contains the
            // company's Nsrsbh or Shxydm, and adds that file to leafcloudbackupList at the same
            // time. Find takes the first such file, so each folder contributes at most one leaf.
            // Runs on the UI thread from the popup click.
            Cmb_Data.Items.Clear();
            leafcloudbackupList.Clear();

            if (selectNsr != null)
            {
                //通过企业的纳税人识别号或社会信用代码，获得最后一层被选择的企业及时间数据集合
                for (int i = 0; i < cloudbackupList.Count; i++)
                {
                    // Empty identifiers are excluded because every name contains the empty string,
                    // which would make any file match.
                    CloudbackupMode f = cloudbackupList[i].NsrReportList.Find((s) =>
                    { return (!string.IsNullOrEmpty(selectNsr.Nsrsbh) && s.Name.Contains(selectNsr.Nsrsbh)) || (!string.IsNullOrEmpty(selectNsr.Shxydm) && s.Name.Contains(selectNsr.Shxydm)); });

                    if (f != null)
                    {
                        leafcloudbackupList.Add(f);
                        Cmb_Data.Items.Add(cloudbackupList[i]);
                    }
                }

                //查询
                if (leafcloudbackupList.Count <= 0)
                {
                    // With no cloud match, the local search and upload run on a thread-pool
                    // thread. When they end without an upload, the not-found entry is posted back
                    // to the UI thread.
                    Action a = () =>
                    {
                        //本地获取数据上传到云空间
                        GetReportDataByNsrxx(selectNsr);
                        if (isCanExecuteNext)
                        {
                            Dispatcher.BeginInvoke(new Action(() =>
                            {
                                SPTxtBTips.Visibility = Visibility.Collapsed;
                                MainGrid.IsEnabled = true;
                                // The placeholder sets only Name; Cmb_Data_SelectionChanged
                                // returns early for an item whose BackupTime is null, so selecting
                                // it starts no download.
                                Cmb_Data.Items.Add(new CloudbackupMode() { Name = "未找到数据" }); CustomMessageBox.Show("未找到历史报表数据。", "提示", MessageBoxButton.OK, MessageBoxImage.Information);
                                Cmb_Data.SelectedIndex = 0;
                            }));
                        }
                    };
                    a.BeginInvoke(null, null);
                }
                else
                {
                    // Selecting the first folder raises Cmb_Data_SelectionChanged, which downloads
                    // and opens that backup.
                    Cmb_Data.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// 初始化企业时间下拉框-再次获取，无需提示操作
        /// </summary>
        /// <param name="selectNsr"></param>
        private void initialCloudBackupDataGridAgain(Nsrxx selectNsr)
        {
            // Same matching as initialCloudBackupDataGrid, but it never falls back to the local
            // search. Calling it right after an upload therefore cannot start another upload.
            Cmb_Data.Items.Clear();
            leafcloudbackupList.Clear();

            if (selectNsr != null)
            {
                //通过企业的纳税人识别号或社会信用代码，获得最后一层被选择的企业及时间数据集合
                for (int i = 0; i < cloudbackupList.Count; i++)
                {
                    CloudbackupMode f = cloudbackupList[i].NsrReportList.Find((s) =>
                    { return (!string.IsNullOrEmpty(selectNsr.Nsrsbh) && s.Name.Contains(selectNsr.Nsrsbh)) || (!string.IsNullOrEmpty(selectNsr.Shxydm) && s.Name.Contains(selectNsr.Shxydm)); });

                    if (f != null)
                    {
                        leafcloudbackupList.Add(f);
                        Cmb_Data.Items.Add(cloudbackupList[i]);
                    }
                }

                // Selecting the first folder starts its download through
                // Cmb_Data_SelectionChanged.
                Cmb_Data.SelectedIndex = 0;

            }
        }


        /// <summary>
        /// 将本地的历史报表数据上传到云端
        /// </summary>
        private void uploadReportData()
        {
            // For each local index entry that matches a bound company by name or either
            // identifier, zips <part 0>.dll from the dll subfolder into tempZipData as '<part
            // 0>-<company Nsrsbh>.zip' and uploads it to this computer's cloud folder. It then
            // reloads the tree with GetCloudFiles. On failure, the error is shown and the client
            // is asked to delete this computer's whole cloud folder.
            if (!string.IsNullOrEmpty(dirPath4K))
            {
                string solmerenPath = dirPath4K + "\\dll";
                string[] filePathList = Directory.GetFiles(solmerenPath, "*.dll");
                UpYunClient client = UpYunClient.FromSettings();
                try
                {
                    Dispatcher.BeginInvoke(new Action(() =>
                    {
                        TxtBTips.Text = "文件处理中，请稍候...";
                        SPTxtBTips.Visibility = Visibility.Visible;
                        MainGrid.IsEnabled = false;
                    }));
                    for (int i = 0; i < CorrespondenceInfoList.Count; i++)
                    {
                        //当前选中的纳税人名称和From为D/dll下企业一致
                        Nsrxx item = BindingNsrxx.Find((s) =>
                        { return s.Nsrmc.Equals(CorrespondenceInfoList[i].Item3) || s.Nsrsbh.Equals(CorrespondenceInfoList[i].Item1) || s.Shxydm.Equals(CorrespondenceInfoList[i].Item2); });
                        // Find returns the first bound company that matches. An index entry that
                        // matches no bound company is skipped.
                        if (item != null)
                        {
                            string tempZiPData = AppDomain.CurrentDomain.BaseDirectory + "tempZipData";
                            if (!Directory.Exists(tempZiPData))
                            {
                                Directory.CreateDirectory(tempZiPData);
                            }
                            string tempFilename = CorrespondenceInfoList[i].Item1 + "-" + item.Nsrsbh;
                            string dbfilename = CorrespondenceInfoList[i].Item1 + ".dll";
                            // ZipFile only logs and returns when the .dll is absent, without
                            // throwing, so the loop goes on to the next entry.
                            ZipFile(solmerenPath + "\\" + dbfilename, tempZiPData, tempFilename, false);
                            uploadFile(client, tempZiPData, tempFilename, tempFilename);
                        }
                    }

                    // The tree is reloaded only after every upload, so the new backups are in
                    // cloudbackupList before the grid is re-enabled.
                    GetCloudFiles();
                    Dispatcher.BeginInvoke(new Action(() =>
                    {
                        SPTxtBTips.Visibility = Visibility.Collapsed;
                        MainGrid.IsEnabled = true;
                    }));
                }
                catch (Exception ex)
                {
                    Dispatcher.BeginInvoke(new Action(() =>
                    {
                        SPTxtBTips.Visibility = Visibility.Collapsed;
                        MainGrid.IsEnabled = true;
                        CustomMessageBox.Show(ex.Message, "提示", MessageBoxButton.OK, MessageBoxImage.Error);
                    }));
                    //出错则删除远端数据
                    client.DeleteDir("/4KReport/" + Vars.UserId + "/" + SystemInformation.ComputerName + "");
                }
            }
        }

        #region 纳税人下拉框
        /// <summary>
        /// Rebuilds the popup list from BindingNsrxx. An empty keytxt keeps every company;
        /// otherwise a company stays when its Nsrmc, Nsrsbh or Shxydm contains the text. For
        /// example, typing '12' keeps any company with '12' anywhere in its name or either
        /// identifier. Contains is case-sensitive.
        /// </summary>
        private void initialNsrxxPopup(string keytxt)
        {
            NsrxxList.Clear();
            ListBoxNsrxxList.Items.Clear();
            for (int i = 0; i < BindingNsrxx.Count; i++)
            {
                //存在字符串
                if (!string.IsNullOrEmpty(keytxt) && !(BindingNsrxx[i].Nsrmc.Contains(keytxt) || BindingNsrxx[i].Nsrsbh.Contains(keytxt) || BindingNsrxx[i].Shxydm.Contains(keytxt)))
                {
                    continue;
                }

                NsrxxList.Add(BindingNsrxx[i]);
                ListBoxNsrxxList.Items.Add(BindingNsrxx[i]);
            }
            // Preselecting the first item gives Up and Down in TxtNsrxx_PreviewKeyDown a known
            // starting position.
            ListBoxNsrxxList.SelectedIndex = 0;

        }

        /// <summary>
        /// The first click only focuses the box and marks the event handled, so the click does not
        /// move the caret and undo the select-all done in GotFocus.
        /// </summary>
        private void TxtNsrxx_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (!TxtNsrxx.IsFocused)
            {
                TxtNsrxx.Focus();
                e.Handled = true;
            }
        }

        private void TxtNsrxx_GotFocus(object sender, RoutedEventArgs e)
        {
            TxtNsrxx.SelectAll();
        }

        /// <summary>
        /// Return closes the popup. Up and Down move the selection with wrap-around and copy the
        /// selected company's name into the box; for example, Up on the first of five items selects
        /// the fifth. The arrows do nothing while the popup is closed.
        /// </summary>
        private void TxtNsrxx_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                if (PopupNsrxxList.IsOpen == true)
                {
                    PopupNsrxxList.IsOpen = false;
                }
            }
            if (e.Key == System.Windows.Input.Key.Up)
            {
                if (PopupNsrxxList.IsOpen == true)
                {
                    if (ListBoxNsrxxList.Items.Count == 0)
                        return;
                    if (ListBoxNsrxxList.SelectedIndex <= 0)
                        ListBoxNsrxxList.SelectedIndex = ListBoxNsrxxList.Items.Count - 1;
                    else
                        ListBoxNsrxxList.SelectedIndex = ListBoxNsrxxList.SelectedIndex - 1;

                    TxtNsrxx.Text = ((Nsrxx)ListBoxNsrxxList.SelectedItem).Nsrmc;
                }
            }
            if (e.Key == System.Windows.Input.Key.Down)
            {
                if (PopupNsrxxList.IsOpen == true)
                {
                    if (ListBoxNsrxxList.Items.Count == 0)
                        return;
                    if (ListBoxNsrxxList.SelectedIndex == ListBoxNsrxxList.Items.Count - 1)
                        ListBoxNsrxxList.SelectedIndex = 0;
                    else
                        ListBoxNsrxxList.SelectedIndex = ListBoxNsrxxList.SelectedIndex + 1;
                    TxtNsrxx.Text = ((Nsrxx)ListBoxNsrxxList.SelectedItem).Nsrmc;
                }

            }
        }

        /// <summary>
        /// Every key except Up and Down reopens the popup and refilters by the current text, which
        /// also moves the selection back to the first match. Skipping the arrows keeps the
        /// selection they just moved. Return also reaches this handler on release, so it reopens
        /// the popup that PreviewKeyDown closed.
        /// </summary>
        private void TxtNsrxx_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key != System.Windows.Input.Key.Down && e.Key != System.Windows.Input.Key.Up)
            {
                string txtKeyString = TxtNsrxx.Text;
                PopupNsrxxList.IsOpen = true;
                initialNsrxxPopup(txtKeyString);
            }
        }

        /// <summary>
        /// Every mouse release in the box lists all companies, whatever text the box holds.
        /// </summary>
        private void TxtNsrxx_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            PopupNsrxxList.IsOpen = true;
            initialNsrxxPopup("");
        }

        /// <summary>
        /// The clicked StackPanel's DataContext is the Nsrxx bound to that row. Its name is kept
        /// for WinView, and the backup combo is filled for this company. NSRSBH is not set here; it
        /// comes from the zip name once a backup is opened.
        /// </summary>
        private void StackpanelNsrxxItem_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            SelectedNsr = (sender as StackPanel).DataContext as Nsrxx;
            TxtNsrxx.Text = SelectedNsr.Nsrmc;
            NSRMC = SelectedNsr.Nsrmc;
            initialCloudBackupDataGrid(SelectedNsr);
            PopupNsrxxList.IsOpen = false;
        }
        #endregion

        /// <summary>
        /// Runs the same download, unzip and open sequence as Cmb_Data_SelectionChanged, starting
        /// from a button whose DataContext is a cloud folder entry. Unlike that handler, it keeps
        /// an existing extraction and unzips only when the extraction folder is empty.
        /// </summary>
        private void BtnViewData_Click(object sender, RoutedEventArgs e)
        {
            //登陆之后先把用户所选的企业数据同步到当前使用的电脑。
            //1、获取列表
            CloudReportDataList.Clear();
            ReportDataGrid.Items.Clear();
            CloudbackupMode dataMode = (sender as System.Windows.Controls.Button).DataContext as CloudbackupMode;
            // Picks the leaf whose UpperlevelName equals the folder name. leafcloudbackupList
            // holds at most one leaf per folder, so this is that folder's file for the current
            // company.
            CloudbackupMode tempbackupMode = leafcloudbackupList.Find((s) => { return s.UpperlevelName.Equals(dataMode.Name); });
            // Downloads are cached under tempdata\<folder name> next to the executable, giving
            // each cloud folder its own local directory.
            string tempDirectory = AppDomain.CurrentDomain.BaseDirectory + "tempdata\\" + dataMode.Name + "";

            if (!Directory.Exists(tempDirectory))
            {
                Directory.CreateDirectory(tempDirectory);
            }

            TxtBTips.Text = "获取报表申报数据...";
            MainGrid.IsEnabled = false;
            SPTxtBTips.Visibility = Visibility.Visible;

            Action a = () =>
            {
                try
                {

                    // tempDir is the cached zip path. When that file exists, the download is
                    // skipped whatever its size or age.
                    string tempDir = tempDirectory + "\\" + tempbackupMode.Name;
                    //避免重新下载压缩包文件
                    if (!File.Exists(tempDir))
                    {
                        UpYunClient client = UpYunClient.FromSettings();
                        UPResponse res = client.DirList("/4KReport/" + Vars.UserId + "");
                        // OpenOrCreate with write access writes from the start of the file, and
                        // the stream is closed before the unzip step reads it.
                        using (FileStream fs = new FileStream(tempDirectory + "\\" + tempbackupMode.Name, FileMode.OpenOrCreate, FileAccess.Write))
                        {
                            client.DownFile("/4KReport/" + Vars.UserId + "/" + tempbackupMode.UpperlevelName + "/" + tempbackupMode.Name, fs, (long len) =>
                            {
                                Dispatcher.BeginInvoke(new Action(() =>
                                {
                                    // The total comes from the leaf's Length through CountSize,
                                    // and the received byte count is shown in megabytes to two
                                    // places; for example, len 3670016 shows 3.5M. The text is
                                    // posted through the dispatcher because the surrounding work
                                    // runs on a thread-pool thread.
                                    TxtBTips.Text = "正在下载备份文件,总计:" + CountSize(Convert.ToInt64(tempbackupMode.Length)) + ",已下载" + Math.Round((len / 1024.0 / 1024.0), 2).ToString() + "M";
                                    SPTxtBTips.Visibility = Visibility.Visible;
                                    MainGrid.IsEnabled = false;
                                }));

                            });
                        }
                    }

                    //解压缩
                    string tempDataPath = tempDirectory + "\\" + tempbackupMode.Name.Substring(0, tempbackupMode.Name.Length - 4);
                    // The extraction folder is the zip name without its last four characters; for
                    // example, 'AAA-BBB.zip' extracts into 'AAA-BBB'.
                    if (!Directory.Exists(tempDataPath))
                    { Directory.CreateDirectory(tempDataPath); }
                    // The zip is extracted only into an empty folder, so an earlier extraction is
                    // reused as it is.
                    if (Directory.GetFiles(tempDataPath).Length == 0) { Dispatcher.BeginInvoke(new Action(() => { TxtBTips.Text = "文件解压缩..."; SPTxtBTips.Visibility = Visibility.Visible; MainGrid.IsEnabled = false; })); UnZip(tempDir, tempDataPath, ""); }

                    // The text before the first '-' of the zip name becomes NSRSBH for the
                    // queries; 'AAA-BBB.zip' gives 'AAA'.
                    string nsrsbh = tempbackupMode.Name.Split('-')[0].ToString();
                    // Only the first extracted file is opened. Zips built by ZipFile hold a single
                    // entry.
                    string dataDir = Directory.GetFiles(tempDataPath)[0];
                    Dispatcher.BeginInvoke(new Action(() =>
                    {
                        TxtBTips.Text = "开始数据分析...";
                        // frm_ReturnValueEvet runs on the UI thread because it fills CmbIncomeYear
                        // and, through SearchData, ReportDataGrid.
                        frm_ReturnValueEvet(dataDir, nsrsbh);
                        MainGrid.IsEnabled = true;
                        SPTxtBTips.Visibility = Visibility.Collapsed;
                    }));
                }
                catch (Exception ex)
                {
                    Dispatcher.BeginInvoke(new Action(() =>
                    {
                        MainGrid.IsEnabled = true;
                        SPTxtBTips.Visibility = Visibility.Collapsed;
                    }));
                    // The error is only logged; the user sees the tip disappear and the grid come
                    // back.
                    Log.Error(ex.Message);
                }
                finally
                {
                    // The finally block re-enables the grid in every outcome. On success it is
                    // posted after the analysis posted above, so the end state is the same.
                    Dispatcher.BeginInvoke(new Action(() =>
                    {
                        MainGrid.IsEnabled = true;
                        SPTxtBTips.Visibility = Visibility.Collapsed;
                    }));
                }
            };
            a.BeginInvoke(null, null);
        }

        /// <summary>
        /// Formats a byte count with two decimals in the largest unit it reaches. For example, 1536
        /// gives '1.50 KB' and 5242880 gives '5.00 M'. Negative values fall into the Byte branch.
        /// </summary>
        private string CountSize(Int64 Size)
        {
            string m_strSize = "";
            Int64 FactSize = 0;
            FactSize = Size;
            if (FactSize < 1024.0)
                m_strSize = FactSize.ToString("F2") + " Byte";
            else if (FactSize >= 1024.0 && FactSize < (1024.0 * 1024.0))
                m_strSize = (FactSize / 1024.0).ToString("F2") + " KB";
            else if (FactSize >= (1024.0 * 1024.0) && FactSize < (1024.0 * 1024.0 * 1024.0))
                m_strSize = (FactSize / 1024.0 / 1024.0).ToString("F2") + " M";
            else if (FactSize >= (1024.0 * 1024.0 * 1024.0))
                m_strSize = (FactSize / 1024.0 / 1024.0 / 1024.0).ToString("F2") + " G";
            return m_strSize;
        }

        /// <summary>
        /// 复制文件或文件夹到目标文件夹，保留源文件夹名称
        /// </summary>
        /// <param name="srcPath">源文件或文件夹路径</param>
        /// <param name="destDir">目标文件夹</param>
        public void CopyFilesToDirKeepSrcDirName(string srcPath, string destDir)
        {
            //如果源文件夹存在
            if (Directory.Exists(srcPath))
            {
                // A directory is copied into destDir under its own name, so a source folder 'logs'
                // ends up as destDir\logs. Any other path goes to CopyFile, which does nothing if
                // no such file exists.
                DirectoryInfo dirInfo = new DirectoryInfo(srcPath);
                CopyDirectory(srcPath, destDir + "\\" + dirInfo.Name);
            }
            else
            {
                CopyFile(srcPath, destDir);
            }
        }

        /// <summary>
        /// 复制文件或文件夹内容到目标文件夹
        /// </summary>
        /// <param name="srcPath">源文件或文件夹路径</param>
        /// <param name="destDir">目标文件夹</param>
        public void CopyFilesToDir(string srcPath, string destDir)
        {
            //如果源文件夹存在
            if (Directory.Exists(srcPath))
            {
                // Unlike CopyFilesToDirKeepSrcDirName, the directory's contents go straight into
                // destDir with no extra folder level.
                CopyDirectory(srcPath, destDir);
            }
            else
            {
                CopyFile(srcPath, destDir);
            }
        }

        /// <summary>
        /// 转移文件夹，src转移到dest中
        /// </summary>
        /// <param name="srcDir"></param>
        /// <param name="destDir"></param>
        private void CopyDirectory(string srcDir, string destDir)
        {
            // Copies recursively: first the files of srcDir, overwriting same-named files, then
            // each subdirectory into a same-named folder under destDir. The prefix test refuses a
            // destination inside the source, which would make the recursion copy into its own
            // output. Being a plain text prefix test, it also throws when the destination is the
            // source itself or any path starting with the source's text.
            DirectoryInfo srcDirInfo = new DirectoryInfo(srcDir);
            DirectoryInfo destDirInfo = new DirectoryInfo(destDir);

            if (destDirInfo.FullName.StartsWith(srcDirInfo.FullName, StringComparison.CurrentCultureIgnoreCase))
            {
                throw (new Exception("cannot copy parent to child directory."));
            }

            // A source that does not exist returns silently, but only after the prefix test has
            // run.
            if (!srcDirInfo.Exists)
            {
                return;
            }

            if (!destDirInfo.Exists)
            {
                destDirInfo.Create();
            }

            FileInfo[] infos = srcDirInfo.GetFiles();
            for (int i = 0; i < infos.Length; i++)
            {
                CopyFile(infos[i].FullName, destDirInfo.FullName);
            }

            DirectoryInfo[] dirs = srcDirInfo.GetDirectories();
            for (int i = 0; i < dirs.Length; i++)
            {

                CopyDirectory(dirs[i].FullName, destDirInfo.FullName + "\\" + dirs[i].Name);
            }
        }

        /// <summary>
        /// 复制文件到指定的文件夹
        /// </summary>
        /// <param name="srcFile"></param>
        /// <param name="destDir"></param>
        private void CopyFile(string srcFile, string destDir)
        {
            // Copies one file into destDir under the same name, overwriting an existing copy. A
            // source that does not exist returns without error, and destDir is created when
            // absent.
            DirectoryInfo destDirInfo = new DirectoryInfo(destDir);

            String fileName = Path.GetFileName(srcFile);

            if (!File.Exists(srcFile))
            {
                return;
            }

            if (!destDirInfo.Exists)
            {
                destDirInfo.Create();
            }

            File.Copy(srcFile, destDirInfo.FullName + "\\" + fileName, true);
        }

        /// <summary>
        /// 删除文件夹下的所有文件
        /// </summary>
        /// <param name="srcPath"></param>
        private void DelectDirectory(string srcPath)
        {
            // Empties srcPath without removing the folder itself: subdirectories are deleted
            // recursively and files one by one. Cmb_Data_SelectionChanged calls it before each
            // unzip so no files from an earlier extraction remain. A read-only file makes
            // File.Delete throw.
            DirectoryInfo dir = new DirectoryInfo(srcPath);
            FileSystemInfo[] fileinfo = dir.GetFileSystemInfos();  //返回目录中所有文件和子目录
            foreach (FileSystemInfo i in fileinfo)
            {
                if (i is DirectoryInfo)     //判断是否文件夹
                {
                    DirectoryInfo subdir = new DirectoryInfo(i.FullName);
                    subdir.Delete(true);          //删除子目录和文件
                }
                else
                {
                    File.Delete(i.FullName);      //删除指定文件
                }
            }
        }

        /// <summary>
        /// 获取路径下最大年份的文件夹
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private string GetLastFolder(String path)
        {
            // Returns the full path of the subdirectory whose name sorts highest by culture-aware
            // string CompareTo, not by number. Year names of equal length like '2019' and '2021'
            // order as expected, but '999' would beat '2021'. With no subdirectories it returns an
            // empty path.
            DirectoryInfo dir = new DirectoryInfo(path + "\\");

            DirectoryInfo[] info = dir.GetDirectories();
            string lastfolderpath = "";
            string lastfoldername = "";
            foreach (DirectoryInfo i in info)
            {
                if (lastfoldername.CompareTo(i.Name) < 0)
                {
                    lastfoldername = i.Name;
                    lastfolderpath = i.FullName;
                }
            }
            return lastfolderpath;
        }

        /// <summary>
        /// 上传文件
        /// </summary>
        /// <param name="client"></param>
        /// <param name="filepath"></param>
        /// <param name="localfilename"></param>
        /// <param name="cloudfilename"></param>
        private void uploadFile(UpYunClient client, string filepath, string localfilename, string cloudfilename)
        {
            // Uploads '<filepath>\<localfilename>.zip' to /4KReport/<user id>/<computer
            // name>/<cloudfilename>.zip; a zip that does not exist is logged and skipped.
            // setNextId installs a callback the client raises with an id, used here only to keep
            // the busy tip visible. Failures are logged and rethrown, so the callers' catches
            // decide what the user sees.
            try
            {
                client.setNextId = new UpYunClient.SetNextId(new Action<int>(id =>
                {
                    Dispatcher.BeginInvoke(new Action(() =>
                    {
                        TxtBTips.Text = "文件处理中，请稍候...";
                        SPTxtBTips.Visibility = Visibility.Visible;
                        MainGrid.IsEnabled = false;
                    }));

                }));
                string tempZiPData = filepath + "\\" + localfilename + ".zip";
                if (File.Exists(tempZiPData))
                {
                    FileInfo fo = new FileInfo(tempZiPData);
                    string fileLength = CountSize(fo.Length);
                    string fileCount = localfilename + "-";//文件名和税号一致了，无需转换

                    client.UpLoadFile(tempZiPData, "/4KReport/" + Vars.UserId + "/" + SystemInformation.ComputerName + "/" + cloudfilename + ".zip");
                    Log.Write(tempZiPData + "上传成功");
                }
                else
                {
                    Log.Write(tempZiPData + "文件不存在");
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex.Message);
                throw ex;
            }
        }
        #endregion

        /// <summary>
        /// Opens a detail window for one grid row. The button's DataContext is the row's
        /// CloudReportDataMode, whose ReportDetails is a one-row copy of that SBXX row. It is
        /// passed with the company name, NSRSBH and the open archive path.
        /// </summary>
        private void BtnViewReportDetails_Click(object sender, RoutedEventArgs e)
        {
            var json = (sender as System.Windows.Controls.Button).DataContext as CloudReportDataMode;
            WinView view = new WinView(NSRMC, NSRSBH, finalfilepath, json.ReportDetails);
            view.Show();
        }

        #region 读写数据库
        /// <summary>
        /// Opens an extracted archive. It records the path and identifier, then queries the
        /// distinct years of SBXX rows that have a non-empty SBBWJ and an SBZLCODE starting with
        /// '1'. It fills CmbIncomeYear newest first and loads the first year through SearchData. A
        /// path that does not exist returns before anything is cleared, so the previous archive
        /// stays on screen. Query errors are only logged.
        /// </summary>
        private void frm_ReturnValueEvet(string value, string nsrsbh)
        {
            if (!File.Exists(value))
            {
                return;
            }
            IncomeYearList.Clear();

            CmbIncomeYear.Items.Clear();

            if (value.Length > 0)
            {
                finalfilepath = value;
            }
            // An empty identifier keeps the previous NSRSBH and skips the query, leaving the year
            // list cleared.
            if (nsrsbh.Length > 0)
            {
                NSRSBH = nsrsbh;
            }
            
            if (value.Length > 0 && nsrsbh.Length > 0)
            {
                try
                {
                    // substr takes characters 1-4 of SSQQ as the year and 6-7 as the month.
                    // Ordering by SSQQ descending makes the first year collected the latest.
                    // Single quotes in the identifier are doubled so the value stays one SQL
                    // string literal.
                    string sql = string.Format(@"SELECT distinct substr(SSQQ,1,4) as YEAR,substr(SSQQ,6,2) AS MONTH FROM SBXX where length(SBBWJ)>0 and NSRSBH='{0}' and " +
            "SBZLCODE like '{1}%' order by SSQQ desc", nsrsbh.Replace("'", "''"), "1");

                    // The SQLite password is produced by DecryptDES from a constant. If decryption
                    // fails, the Base64 text itself is used as the password.
                    string _CONN = string.Format(@"Data Source={0};Password=""{1}"";Pooling=true;FailIfMissing=false;Read Only=false", finalfilepath, DecryptDES("o+Q8nl/ujY8aARV4d5ObuP=="));
                    // DataBase.CONN is shared state: every later query, including those in
                    // GetTable and BbztName, uses whichever connection string was set last.
                    DataBase.CONN = _CONN;
                    DataTable dt = DataBase.ExecuteDataTable(sql);

                    List<string> yearList = new List<string>();

                    if (dt != null && dt.Rows.Count > 0)
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            // Months are read but not used. Only the first row of each year adds
                            // that year, which keeps the descending order.
                            if (!yearList.Contains(dr["YEAR"].ToString()))
                            {
                                yearList.Add(dr["YEAR"].ToString());
                                IncomeYearList.Add(dr["YEAR"].ToString());
                            }
                        }
                        IncomeYearList.ForEach(item => CmbIncomeYear.Items.Add(item));
                        // The combo becomes editable only once real years exist; SearchData reads
                        // the chosen year from CmbIncomeYear.Text.
                        CmbIncomeYear.IsReadOnly = false;
                        CmbIncomeYear.SelectedIndex = 0;
                        // Type "2" makes SearchData show a message when the year has no rows.
                        SearchData("2", finalfilepath, NSRSBH);
                    }
                    else
                    {
                        Log.Write("frm_ReturnValueEvet：DataTable is null or DataTable Rows Number <= 0");
                    }
                }
                catch (Exception ex)
                {
                    Log.Write("frm_ReturnValueEvet：" + ex.Message);
                }
            }
        }
        #endregion

        #region 数据加载
        /// <summary>
        /// Reruns the query for the year in CmbIncomeYear against the archive opened last. Before
        /// any archive is opened, the path check in SearchData fails and it reports that there is
        /// no data.
        /// </summary>
        private void BtnQueryReport_Click(object sender, RoutedEventArgs e)
        {
            SearchData("2", finalfilepath, NSRSBH);
        }

        /// <summary>
        /// Fills a DataSet through SQLiteDataAdapter with the current DataBase.CONN and returns its
        /// first table. The adapter opens and closes the connection itself.
        /// </summary>
        private DataTable GetTable(string SQL)
        {
            SQLiteDataAdapter sda = new SQLiteDataAdapter(SQL, DataBase.CONN);
            DataSet ds = new DataSet();
            sda.Fill(ds);
            return ds.Tables[0];
        }

        /// <summary>
        /// Loads one year of SBXX rows into ReportDataGrid, latest SSQZ first. The year comes from
        /// CmbIncomeYear.Text and bounds SSQQ as a text comparison against strings built from that
        /// year. Subqueries add KKCLSJ, the SBZF row count and slfid to each row. Each row becomes
        /// a CloudReportDataMode with name, status, period, dates and a one-row DataTable copy.
        /// </summary>
        private void SearchData(string type, string filePath, string NSRSBH)
        {
            try
            {
                // The archive path is checked again here because BtnQueryReport_Click can call
                // this before any archive is opened or after its file is gone.
                if (!File.Exists(filePath))
                {
                    CustomMessageBox.Show("没有申报表数据。", "提示", MessageBoxButton.OK);
                    return;
                }
                string str_nd = string.Empty;
                string str_yf = string.Empty;
                string str_where = string.Empty;
                string start = string.Format(@"{0}年01月01日", CmbIncomeYear.Text);
                string end = string.Format(@"{0}年12月31日", CmbIncomeYear.Text);

                str_where = string.Format(@" and SSQQ >= '{0}' and SSQQ <= '{1}'", start.Replace("'", "''"), end.Replace("'", "''"));

                // The scalar subqueries read one KKCL and one SBXXSLGXB row per SBXXID; when
                // several exist, SQLite uses the first row it finds.
                string sql = string.Format(@"SELECT *,SBXX.SSQQ as SSQQ1,SBXX.sbjszt as sbjszt1,
                                            (select KKCLSJ from KKCL where SBXXID=SBXX.SBXXID) as KKCLSJ,
                                            (SELECT count(*) from SBZF where SBZF.SBXXID=SBXX.SBXXID) as zfcount,
                                            (select FID from  SBXXSLGXB where SBXXSLGXB.sbxxid=SBXX.SBXXID) as slfid 
                                            FROM SBXX where length(SBBWJ)>0 and NSRSBH='{0}' and SBZLCODE like '{1}%' {2} order by SSQZ desc", NSRSBH.Replace("'", "''"), "1", str_where);

                // Rewritten on every call because BbztName and other callers share DataBase.CONN.
                string _CONN = string.Format(@"Data Source={0};Password=""{1}"";Pooling=true;FailIfMissing=false;Read Only=false", filePath, DecryptDES("o+Q8nl/ujY8aARV4d5ObuP=="));
                DataBase.CONN = _CONN;
                DataTable dt = GetTable(sql);

                double total = 0.00;
                System.Collections.ArrayList list = new System.Collections.ArrayList();
                //UI中的DataGridView加载的list
                CloudReportDataList.Clear();
                ReportDataGrid.Items.Clear();
                if (dt != null && dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        CloudReportDataMode cloudReportData = new CloudReportDataMode();
                        // For an SBZLCODE starting with '197', the name gets the day range from
                        // DKFPRQQ to DKFPRQZ appended, such as a name followed by (05日-20日). Such
                        // a row with an empty DKFPRQQ gets no ReportName. A code shorter than
                        // three characters makes Substring throw, which ends the whole load
                        // through the catch.
                        if (dr["SBZLCODE"].ToString().Substring(0, 3).Equals("197"))
                        {
                            if (dr["DKFPRQQ"].ToString().Trim().Length > 0)
                            {
                                cloudReportData.ReportName = string.Format("{0}({1}-{2})", dr["SBZLMC"], DateTime.Parse(dr["DKFPRQQ"].ToString()).ToString("dd日"), DateTime.Parse(dr["DKFPRQZ"].ToString()).ToString("dd日"));
                            }
                        }
                        else
                        {
                            cloudReportData.ReportName = dr["SBZLMC"].ToString();
                        }

                        // An empty SBSE counts as 0; any other non-numeric text throws and ends
                        // the load.
                        double sbse = double.Parse(dr["SBSE"].ToString() == "" ? "0" : dr["SBSE"].ToString());
                        // BbztName sets DataBase.CONN to the same file again and runs one KKCL
                        // query for each row.
                        string sbfsztName = BbztName(dr["SBXXID"].ToString(), dr["bbzt"].ToString(), dr["SBJSZT"].ToString(), sbse, dr["sbzlcode"].ToString(), dr["sbzlcode"].ToString(), filePath);

                        cloudReportData.ReporState = sbfsztName;
                        cloudReportData.SSQ = SsqName(dr["SSQQ"].ToString(), dr["SSQZ"].ToString(), dr["SSQLX"].ToString());

                        //报表日期是以申报时间
                        cloudReportData.DeclareTime = dr["SBFSSJ"].ToString() != "" ? DateTime.Parse(dr["SBFSSJ"].ToString()).ToString("yyyy-MM-dd") : "";

                        // Empty SBFSSJ and KKCLSJ give empty dates. Other values are parsed with
                        // DateTime.Parse under the current culture and shown as yyyy-MM-dd.
                        cloudReportData.PayTaxesTime = dr["KKCLSJ"].ToString() != "" ? DateTime.Parse(dr["KKCLSJ"].ToString()).ToString("yyyy-MM-dd") : "";

                        DataTable headerList = new DataTable();

                        // Clone copies the columns without rows and ImportRow adds this row, so
                        // each grid item carries its own one-row table for WinView.
                        headerList = dt.Clone();
                        headerList.ImportRow(dr);

                        cloudReportData.ReportDetails = headerList;

                        CloudReportDataList.Add(cloudReportData);
                        ReportDataGrid.Items.Add(cloudReportData);
                    }
                }
                else
                {
                    CloudReportDataList.Clear();
                    ReportDataGrid.Items.Clear();
                    // Only type "2" reports an empty year, and both callers pass "2".
                    if (type == "2") CustomMessageBox.Show("没有申报表数据。", "提示", MessageBoxButton.OK);
                }

            }
            catch (Exception ex)
            {
                // Rows added before the failure stay in the grid, and the exception text is shown.
                CustomMessageBox.Show("发生异常:" + ex.Message, "提示", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Maps a report's codes to status text. With an empty sbjszt, bbzt selects a fixed label;
        /// otherwise sbjszt does. Codes 5 and 8 look at this report's KKCL rows, summing the
        /// amounts of KKHZ rows and counting KKFK rows to choose failure, success or partial
        /// payment. Codes outside the listed cases give an empty string, while 5 and 8 with no KKCL
        /// rows give a single space.
        /// </summary>
        public string BbztName(string sbxxid, string bbzt, string sbjszt, double sbse, string SBZLCODE, string CWBBFSJG, string filePath)
        {
            string tempstr = string.Empty;
            // Each call rewrites DataBase.CONN with the same file, so the KKCL query reads the
            // archive SearchData is reading.
            string _CONN = string.Format(@"Data Source={0};Password=""{1}"";Pooling=true;FailIfMissing=false;Read Only=false", filePath, DecryptDES("o+Q8nl/ujY8aARV4d5ObuP=="));
            DataBase.CONN = _CONN;
            long sbxxidValue;
            // A non-numeric SBXXID becomes NULL. 'SBXXID=NULL' matches no row in SQL, so kklen is
            // 0.
            string sbxxidSql = long.TryParse(sbxxid, out sbxxidValue) ? sbxxidValue.ToString() : "NULL";
            DataTable kkclTb = DataBase.ExecuteDataTable(string.Format(@"select * from KKCL where SBXXID={0}", sbxxidSql));
            int kklen = kkclTb.Rows.Count;
            //DKHZ 通过待抵扣清单开具的扣款凭证
            //退库凭证REFUND
            //KKFK 扣款反馈
            //KKHZ 扣款回执
            if (sbjszt.Equals(""))
            {
                switch (bbzt)
                {
                    case "0":
                        tempstr = "报表有误";
                        break;
                    case "1":
                        tempstr = "已审核";
                        break;
                    case "2":
                        tempstr = "已生成数据";
                        break;
                    case "11":
                        tempstr = "未填写";
                        break;
                    case "12":
                        tempstr = "待申报";
                        break;
                    case "16":
                        tempstr = "审核不通过";
                        break;
                }
            }
            else
            {
                switch (sbjszt)
                {
                    case "3":
                        tempstr = "失败,请获取申报结果";
                        break;
                    case "4":
                        tempstr = "申报成功";
                        break;
                    case "5":
                        {
                            if (kklen <= 0)
                            {
                                tempstr = " ";
                            }
                            else
                            {
                                if (kklen > 1)
                                {
                                    // With several KKCL rows, all KKFK gives failure. A KKHZ total
                                    // equal to sbse or one cent off after rounding gives success,
                                    // and any other KKHZ total gives partial. For example, KKHZ
                                    // amounts 60.00 and 40.01 against sbse 100.00 differ by 0.01
                                    // and count as success. Rows of neither type count toward
                                    // kklen only.
                                    int countkkfk = 0;
                                    int countkkhz = 0;
                                    string kklx = string.Empty;
                                    string KKFSSJ = string.Empty;
                                    double kkje = 0.00;
                                    for (int e = 0; e < kklen; e++)
                                    {
                                        kklx = kkclTb.Rows[e]["HZLX"].ToString();
                                        KKFSSJ = kkclTb.Rows[e]["KKFSSJ"].ToString();
                                        if (kklx == "KKHZ")
                                        {
                                            countkkhz++;
                                            kkje += double.Parse(kkclTb.Rows[e]["KKJE"].ToString());
                                        }
                                        if (kklx == "KKFK")
                                        {
                                            countkkfk++;
                                        }
                                    }
                                    if (countkkfk == kklen)
                                    {
                                        tempstr = "缴税失败";
                                    }
                                    if ((Math.Round(kkje - sbse, 2) == 0 || Math.Abs(Math.Round(kkje - sbse, 2)) == 0.01) && countkkhz > 0)
                                    {
                                        tempstr = "缴税成功";
                                    }
                                    else
                                    {
                                        if (kkje != sbse && countkkhz > 0)
                                        {
                                            tempstr = "部分缴税";
                                        }
                                    }
                                }
                                if (kklen == 1)
                                {
                                    string kklx = kkclTb.Rows[0]["HZLX"].ToString();
                                    string KKFSSJ = kkclTb.Rows[0]["KKFSSJ"].ToString();
                                    // KKJE is parsed before the row type is checked, so a KKFK row
                                    // also needs a numeric KKJE, or the exception ends the load in
                                    // SearchData.
                                    double wjje = double.Parse(kkclTb.Rows[0]["KKJE"].ToString());
                                    if (kklx == "KKFK")
                                    {
                                        tempstr = "缴税失败";
                                    }
                                    if (kklx == "KKHZ")
                                    {
                                        // A single KKHZ row is success when its amount covers sbse
                                        // or falls short by one cent after rounding, such as 99.99
                                        // against 100.00; a smaller amount counts as partial.
                                        if (wjje >= sbse || Math.Abs(Math.Round(sbse - wjje, 2)) == 0.01)
                                        {
                                            tempstr = "缴税成功";
                                        }
                                        else
                                        {
                                            tempstr = "部分缴税";
                                        }
                                    }
                                }
                            }
                            break;
                        }
                    case "6":
                        tempstr = "申报失败";
                        break;
                    case "7":
                        tempstr = "申报失败";
                        break;
                    case "8":
                        {
                            //结算缴税 如果没查到，那么为作废
                            if (kklen > 0)
                            {
                                try
                                {
                                    // Code 8 repeats the several-row rules but needs the KKHZ
                                    // total to equal sbse to the cent, with no one-cent allowance.
                                    // Parse errors here fall into the empty catch, which keeps
                                    // whatever text was set before them.
                                    if (kklen > 1)
                                    {
                                        int countkkfk = 0;
                                        int countkkhz = 0;
                                        string kklx = string.Empty;
                                        string KKFSSJ = string.Empty;
                                        double kkje = 0.00;
                                        for (int e = 0; e < kklen; e++)
                                        {
                                            kklx = kkclTb.Rows[e]["HZLX"].ToString();
                                            KKFSSJ = kkclTb.Rows[e]["KKFSSJ"].ToString();
                                            if (kklx == "KKHZ")
                                            {
                                                countkkhz++;
                                                kkje += double.Parse(kkclTb.Rows[e]["KKJE"].ToString());
                                            }
                                            if (kklx == "KKFK")
                                            {
                                                countkkfk++;
                                            }
                                        }
                                        if (countkkfk == kklen)
                                        {
                                            tempstr = "缴税失败";
                                        }
                                        // Sums of doubles are compared to the cent.
                                        if (Math.Round(kkje - sbse, 2) == 0 && countkkhz > 0)
                                        {
                                            tempstr = "缴税成功";
                                        }
                                        if (Math.Round(kkje - sbse, 2) != 0 && countkkhz > 0)
                                        {
                                            tempstr = "部分缴税";
                                        }
                                    }
                                    if (kklen == 1)
                                    {
                                        string kklx = kkclTb.Rows[0]["HZLX"].ToString();
                                        string KKFSSJ = kkclTb.Rows[0]["KKFSSJ"].ToString();
                                        // The single-row case reads WJJE here and needs it to
                                        // equal sbse after rounding to cents. For example, WJJE
                                        // 100.004 against 100.00 rounds to a zero difference and
                                        // counts as success.
                                        double wjje = double.Parse(kkclTb.Rows[0]["WJJE"].ToString());
                                        if (kklx == "KKFK")
                                        {
                                            tempstr = "缴税失败";
                                        }
                                        if (kklx == "KKHZ")
                                        {
                                            if (Math.Round(wjje - sbse, 2) == 0)
                                            {
                                                tempstr = "缴税成功";
                                            }
                                            else
                                            {
                                                tempstr = "部分缴税";
                                            }
                                        }
                                    }
                                }
                                catch (Exception)
                                {
                                }
                            }
                            else
                            {
                                tempstr = " ";
                                tempstr = " ";
                            }
                            break;
                        }
                    case "9":
                        tempstr = "作废成功";
                        break;
                    case "10":
                        tempstr = "作废失败";
                        break;
                    case "13":
                        tempstr = "失败,请获取作废结果";
                        break;
                    case "14":
                        tempstr = "失败,请获取缴税结果";
                        break;
                    case "17":
                        tempstr = "缴税失败";
                        break;
                }
            }
            return tempstr;
        }

        /// <summary>
        /// Builds a period label from the start and end dates. The same month gives year and month,
        /// January to December gives the year alone, and a start on the first day of a quarter
        /// gives the year plus that quarter. Any other span returns an empty string. Only months
        /// are compared, so March of one year to March of the next is shown as that single month.
        /// Unparsable dates throw into SearchData's catch.
        /// </summary>
        public string SsqName(string ssqq, string ssqz, string ssqlx)
        {
            string str = string.Empty;
            if (DateTime.Parse(ssqq).Month == DateTime.Parse(ssqz).Month)
            {
                str = DateTime.Parse(ssqq).ToString("yyyy年MM月");
            }
            else
            {
                if (DateTime.Parse(ssqq).Month == 1 && DateTime.Parse(ssqz).Month == 12)
                {
                    str = DateTime.Parse(ssqq).ToString("yyyy年");
                }
                else
                {
                    switch (DateTime.Parse(ssqq).ToString("MM月dd日"))
                    {
                        case "01月01日":
                            str = DateTime.Parse(ssqq).ToString("yyyy年") + "第一季度";
                            break;
                        case "04月01日":
                            str = DateTime.Parse(ssqq).ToString("yyyy年") + "第二季度";
                            break;
                        case "07月01日":
                            str = DateTime.Parse(ssqq).ToString("yyyy年") + "第三季度";
                            break;
                        case "10月01日":
                            str = DateTime.Parse(ssqq).ToString("yyyy年") + "第四季度";
                            break;
                    }
                }
            }
            return str;
        }

        /// <summary>
        /// Base64-decodes the input and decrypts it with DES, using Key's UTF-8 bytes as the key
        /// and Keys as the IV, then returns the plaintext as UTF-8. Any failure, such as bad
        /// Base64, a wrong key length or bad padding, returns the input text unchanged.
        /// </summary>
        private string DecryptDES(string decryptString)
        {
            try
            {
                byte[] rgbKey = Encoding.UTF8.GetBytes(Key);
                byte[] rgbIV = Keys;
                byte[] inputByteArray = Convert.FromBase64String(decryptString);
                DESCryptoServiceProvider dCSP = new DESCryptoServiceProvider();
                MemoryStream mStream = new MemoryStream();
                CryptoStream cStream = new CryptoStream(mStream, dCSP.CreateDecryptor(rgbKey, rgbIV), CryptoStreamMode.Write);
                cStream.Write(inputByteArray, 0, inputByteArray.Length);
                cStream.FlushFinalBlock();
                return Encoding.UTF8.GetString(mStream.ToArray());
            }
            catch
            {
                return decryptString;
            }
        }

        /// <summary>
        /// 压缩一个or多个文件
        /// </summary>
        /// <param name="FileToZip">文件在系统下的绝对路径</param>
        /// <param name="ZipedPath">压缩包存放位置</param>
        /// <param name="ZipedFileName">生成压缩包名称</param>
        /// <param name="IsEncrypt">是否加密</param>
        /// <param name="CompressionLevel">压缩级别，从0到9的整数，其中 0 代表添加存储模式，9 代表使用最大压缩。压缩级别越大，压缩时间越长，速度越慢。</param>
        /// <param name="BlockSize">Zip 文件待压缩文件每次读取字节数，这个决定了压缩速度。一般这个值越大，压缩越快。但是我发现大于 4096 时，压缩速度会很快变慢，需要根据情况修改</param>
        public static void ZipFile(string FileToZip, string ZipedPath, string ZipedFileName = "", bool IsEncrypt = true, int CompressionLevel = 5, int BlockSize = 2048)
        {
            // Writes a single-entry zip into ZipedPath, replacing any existing zip of the same
            // name; ZipedPath must already exist. A source file that does not exist is logged and
            // nothing is created. The file is read in BlockSize chunks until a read returns 0.
            if (!File.Exists(FileToZip))
            {
                Log.Write("指定要压缩的文件: " + FileToZip + " 不存在!");
                return;
            }

            //如果压缩包名称为空，则用待压缩目录名称作为压缩包名称
            string ZipFileName = string.IsNullOrEmpty(ZipedFileName) ? ZipedPath + "\\" + new FileInfo(FileToZip).Name.Substring(0, new FileInfo(FileToZip).Name.LastIndexOf('.')) + ".zip" : ZipedPath + "\\" + ZipedFileName + ".zip";

            using (FileStream ZipFile = File.Create(ZipFileName))
            {
                using (ZipOutputStream ZipStream = new ZipOutputStream(ZipFile))
                {
                    using (FileStream StreamToZip = new FileStream(FileToZip, FileMode.Open, FileAccess.Read))
                    {
                        // The entry name is the text after the last backslash, so the zip stores
                        // no folder path.
                        string fileName = FileToZip.Substring(FileToZip.LastIndexOf("\\") + 1);
                        ZipEntry ZipEntry = new ZipEntry(fileName);
                        if (IsEncrypt)
                        {
                            // The password is set before PutNextEntry so that it applies to the
                            // entry about to be written.
                            ZipStream.Password = "ZIP_PASSWORD";
                        }
                        ZipStream.PutNextEntry(ZipEntry);
                        ZipStream.SetLevel(CompressionLevel);

                        byte[] buffer = new byte[BlockSize];

                        int sizeRead = 0;

                        try
                        {
                            do
                            {
                                sizeRead = StreamToZip.Read(buffer, 0, buffer.Length);
                                ZipStream.Write(buffer, 0, sizeRead);
                            }
                            while (sizeRead > 0);
                        }
                        catch (System.Exception ex)
                        {
                            throw ex;
                        }

                        StreamToZip.Close();
                    }

                    // Finish writes the central directory that completes the archive before the
                    // streams close.
                    ZipStream.Finish();
                    ZipStream.Close();
                }

                ZipFile.Close();
            }
        }

        /// <summary>
        /// 压缩文件夹
        /// </summary>
        /// <param name="DirectoryToZip">要压缩的文件夹路径</param>
        /// <param name="ZipedPath">压缩文件目录</param>
        /// <param name="ZipedFileName">压缩文件名</param>
        /// <param name="IsEncrypt">是否加密</param>
        public static void ZipDirectory(string DirectoryToZip, string ZipedPath, string ZipedFileName = "", bool IsEncrypt = false)
        {
            //压缩文件为空时默认与压缩文件夹同一级目录
            if (!Directory.Exists(DirectoryToZip))
            {
                // Zips a whole directory tree through ZipSetp into ZipedPath, naming the archive
                // after the directory unless a name is given. A directory that does not exist
                // throws FileNotFoundException, where ZipFile only logs and returns.
                throw new FileNotFoundException("指定的目录: " + DirectoryToZip + " 不存在!");
            }

            string ZipFileName = string.IsNullOrEmpty(ZipedFileName) ? ZipedPath + "\\" + new DirectoryInfo(DirectoryToZip).Name + ".zip" : ZipedPath + "\\" + ZipedFileName + ".zip";

            using (FileStream ZipFile = File.Create(ZipFileName))
            {
                using (ZipOutputStream s = new ZipOutputStream(ZipFile))
                {
                    if (IsEncrypt)
                    {
                        s.Password = "ZIP_PASSWORD";
                    }
                    // Disposing the ZipOutputStream at the end of the using block completes the
                    // archive.
                    ZipSetp(DirectoryToZip, s, "");
                }
            }
        }

        /// <summary>
        /// 递归遍历目录
        /// </summary>
        /// <param name="strDirectory"></param>
        /// <param name="s"></param>
        /// <param name="parentPath"></param>
        private static void ZipSetp(string strDirectory, ZipOutputStream s, string parentPath)
        {
            // Adds every file under strDirectory to the zip, recursing into subdirectories and
            // putting parentPath in front of entry names; a file b.txt in subfolder a is stored as
            // 'a\b.txt'. Empty subdirectories add no entry. Each file is read whole into memory so
            // its size and CRC can be set on the entry before PutNextEntry.
            if (strDirectory[strDirectory.Length - 1] != Path.DirectorySeparatorChar)
            {
                strDirectory += Path.DirectorySeparatorChar;
            }
            Crc32 crc = new Crc32();

            string[] filenames = Directory.GetFileSystemEntries(strDirectory);

            foreach (string file in filenames)
            {
                if (Directory.Exists(file))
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
                        byte[] buffer = new byte[fs.Length];
                        fs.Read(buffer, 0, buffer.Length);
                        string fileName = parentPath + file.Substring(file.LastIndexOf("\\") + 1);
                        ZipEntry entry = new ZipEntry(fileName);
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
        /// 解压缩
        /// </summary>
        /// <param name="ZipFile"></param>
        /// <param name="TargetDirectory"></param>
        /// <param name="Password"></param>
        /// <param name="OverWrite"></param>
        public static void UnZip(string ZipFile, string TargetDirectory, string Password, bool OverWrite = true)
        {
            // Extracts every entry into TargetDirectory, which must already exist, creating
            // subfolders as needed. An entry whose resolved folder or file path falls outside the
            // target is skipped; for example, '..\x.txt' resolves above the target and is ignored.
            // Existing files are replaced unless OverWrite is false. Data is copied in 2048-byte
            // chunks.
            if (!Directory.Exists(TargetDirectory))
                throw new FileNotFoundException("指定的目录: " + TargetDirectory + " 不存在!");

            // The trailing backslash makes the prefix tests below compare whole folder names, so a
            // sibling folder 'out2' does not pass for the target 'out'.
            if (!TargetDirectory.EndsWith("\\")) TargetDirectory += "\\";

            string fullTargetDirectory = Path.GetFullPath(TargetDirectory);

            using (ZipInputStream zipStream = new ZipInputStream(File.OpenRead(ZipFile)))
            {
                zipStream.Password = Password;
                ZipEntry theEntry;

                while ((theEntry = zipStream.GetNextEntry()) != null)
                {
                    string directoryName = "";
                    string pathToZip = "";

                    pathToZip = theEntry.Name;
                    if (pathToZip != "")
                        directoryName = Path.GetDirectoryName(pathToZip) + "\\";

                    string fileName = Path.GetFileName(pathToZip);

                    string fullDirectoryPath = Path.GetFullPath(TargetDirectory + directoryName);
                    if (!fullDirectoryPath.StartsWith(fullTargetDirectory, StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }

                    Directory.CreateDirectory(TargetDirectory + directoryName);

                    // A folder-only entry has an empty file name, so after its folder is created
                    // nothing more is written for it.
                    if (fileName != "")
                    {
                        string fullFilePath = Path.GetFullPath(TargetDirectory + directoryName + fileName);
                        if (!fullFilePath.StartsWith(fullTargetDirectory, StringComparison.OrdinalIgnoreCase))
                        {
                            continue;
                        }
                        if ((File.Exists(TargetDirectory + directoryName + fileName) && OverWrite) || (!File.Exists(TargetDirectory + directoryName + fileName)))
                        {
                            using (FileStream streamWriter = File.Create(TargetDirectory + directoryName + fileName))
                            {
                                int size = 2048;
                                byte[] data = new byte[2048];
                                while (true)
                                {
                                    size = zipStream.Read(data, 0, data.Length);
                                    if (size > 0)
                                        streamWriter.Write(data, 0, size);
                                    else
                                        break;
                                }

                                streamWriter.Close();
                            }
                        }
                    }
                }

                zipStream.Close();
            }
        }
        #endregion

        /// <summary>
        /// Deletes every file listed in this computer's cloud folder, then the folder itself, on
        /// the UI thread and without asking first. Folders of other computers under the same user
        /// are kept, and cloudbackupList is not reloaded here. If a later listing of this folder
        /// reports 404, the next start uploads the local data again.
        /// </summary>
        private void deleteCloudData_Click(object sender, RoutedEventArgs e)
        {
            UpYunClient client = UpYunClient.FromSettings();
            //获取用户下面的文件夹上次最近修改的文件夹
            UPResponse res = client.DirList("/4KReport/" + Vars.UserId + "/" + SystemInformation.ComputerName + "");
            JavaScriptArray ja = ((Dictionary<string, object>)res.JSONData)["files"] as JavaScriptArray;
            for (int i = 0; i < ja.Count; i++)
            {
                JavaScriptObject jo = ja[i] as JavaScriptObject;
                string name = ((Dictionary<string, object>)(jo))["name"].ToString();
                client.DeleteFile("/4KReport/" + Vars.UserId + "/" + SystemInformation.ComputerName + "/" + name);
            }
            client.DeleteDir("/4KReport/" + Vars.UserId + "/" + SystemInformation.ComputerName + "");
            CustomMessageBox.Show("删除云上文件夹" + SystemInformation.ComputerName + "");
        }

        /// <summary>
        /// Downloads the selected folder's matching zip into tempdata unless it is cached, empties
        /// and re-extracts its folder, and then opens the first extracted file through
        /// frm_ReturnValueEvet on the UI thread. Items.Clear in the fill methods raises this event
        /// with no selected item, and the placeholder entry has no BackupTime; the early return
        /// covers both.
        /// </summary>
        private void Cmb_Data_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            CloudReportDataList.Clear();
            ReportDataGrid.Items.Clear();
            CloudbackupMode dataMode = Cmb_Data.SelectedItem as CloudbackupMode;
            if (dataMode == null || dataMode.BackupTime == null)
            {
                return;
            }
            // If no leaf has this folder as UpperlevelName, tempbackupMode is null, and the
            // background step fails into the catch, which checks for that.
            CloudbackupMode tempbackupMode = leafcloudbackupList.Find((s) => { return s.UpperlevelName.Equals(dataMode.Name); });
            string tempDirectory = AppDomain.CurrentDomain.BaseDirectory + "tempdata\\" + dataMode.Name + "";

            if (!Directory.Exists(tempDirectory))
            {
                Directory.CreateDirectory(tempDirectory);
            }

            TxtBTips.Text = "获取数据...";
            SPTxtBTips.Visibility = Visibility.Visible;
            MainGrid.IsEnabled = false;
            Action a = () =>
            {
                try
                {
                    string tempDir = tempDirectory + "\\" + tempbackupMode.Name;
                    //避免重新下载压缩包文件
                    if (!File.Exists(tempDir))
                    {
                        UpYunClient client = UpYunClient.FromSettings();
                        UPResponse res = client.DirList("/4KReport/" + Vars.UserId + "");
                        using (FileStream fs = new FileStream(tempDirectory + "\\" + tempbackupMode.Name, FileMode.OpenOrCreate, FileAccess.Write))
                        {
                            //返回数据到界面
                            client.DownFile("/4KReport/" + Vars.UserId + "/" + tempbackupMode.UpperlevelName + "/" + tempbackupMode.Name, fs, (long len) =>
                            {
                                Dispatcher.BeginInvoke(new Action(() =>
                                {
                                    TxtBTips.Text = "正在下载备份文件,总计:" + CountSize(Convert.ToInt64(tempbackupMode.Length)) + ",已下载" + Math.Round((len / 1024.0 / 1024.0), 2).ToString() + "M";
                                    SPTxtBTips.Visibility = Visibility.Visible;
                                    MainGrid.IsEnabled = false;
                                }));
                            });
                        }
                    }
                    //解压缩
                    string tempDataPath = tempDirectory + "\\" + tempbackupMode.Name.Substring(0, tempbackupMode.Name.Length - 4);
                    if (!Directory.Exists(tempDataPath))
                    {
                        Directory.CreateDirectory(tempDataPath);
                    }
                    else
                    {
                        // An existing extraction folder is emptied first, so each selection
                        // extracts a fresh copy.
                        DelectDirectory(tempDataPath);
                    }
                    UnZip(tempDir, tempDataPath, "");
                    string nsrsbh = tempbackupMode.Name.Split('-')[0].ToString();
                    // Directory.GetFiles lists files only. An archive whose entries all sit in
                    // subfolders leaves it empty, so [0] throws into the catch.
                    string dataDir = Directory.GetFiles(tempDataPath)[0];
                    Dispatcher.BeginInvoke(new Action(() =>
                    {
                        TxtBTips.Text = "开始数据分析...";
                        frm_ReturnValueEvet(dataDir, nsrsbh);
                        SPTxtBTips.Visibility = Visibility.Collapsed;
                        MainGrid.IsEnabled = true;
                    }));
                }
                catch (Exception ex)
                {
                    Dispatcher.BeginInvoke(new Action(() =>
                    {
                        SPTxtBTips.Visibility = Visibility.Collapsed;
                        MainGrid.IsEnabled = true;
                    }));
                    // A download cut short leaves a partial zip; it goes, so the next choice
                    // downloads it again.
                    if (tempbackupMode != null && File.Exists(tempDirectory + "\\" + tempbackupMode.Name))
                        File.Delete(tempDirectory + "\\" + tempbackupMode.Name);
                    Log.Error(ex.Message);
                }
            };
            a.BeginInvoke(null, null);
        }
    }
}
