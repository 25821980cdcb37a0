/*
 * Drives a countdown-timer task window. Tasks for the current user are loaded into a DataTable.
 * That table is filtered into counts, durations and a list, and initialTaskData refreshes all of
 * these after every add, finish or return. Starting a task puts its "mm:ss" duration into
 * currentTaskSpan; a one-second DispatcherTimer counts that down to zero and then marks the row
 * finished in the database. A second, one-minute timer watches the earliest pending reminder time
 * and opens a RemindWindow once it passes. Minimizing hides the window and shows a sprite that
 * mirrors either the countdown or the pending totals, and the tray icon offers show and exit. The
 * flags isExecuting, isNormal and spriteIsDisplay decide which sprite view and which exit prompt
 * appear.
 */
using SOLMEREN.Tools;
using HandyControl.Controls;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace TomatoClock
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : HandyControl.Controls.BlurWindow
    {
        /// <summary>
        /// Duration labels for the combo box, each in the form "N分钟". BtnAdd_Click turns the
        /// selected label into the stored "N:00" timespan.
        /// </summary>
        private List<string> TaskTimeList;
        /// <summary>
        /// Tray icon built in initialTray. Double-clicking it or using its menu brings the window
        /// back.
        /// </summary>
        private System.Windows.Forms.NotifyIcon notifyIcon = null;
        /// <summary>
        /// Copied from Vars.UserId in the constructor. It filters the loaded rows and fills new
        /// ones, and its single quotes are doubled before it goes into SQL.
        /// </summary>
        string UserID = "";
        /// <summary>
        /// Remaining time of the running task as "mm:ss", rewritten on every tick; for example
        /// "25:00" becomes "24:59".
        /// </summary>
        private string currentTaskSpan = "";
        /// <summary>
        /// TaskMode objects shown in ListBoxTask. It is cleared and refilled together with the list
        /// box so the two stay in step.
        /// </summary>
        List<TaskMode> taskModeList = new List<TaskMode>();
        /// <summary>
        /// One-second countdown timer. Its Tick handler is attached when a task starts and removed
        /// from the tick only by Stop or IsEnabled.
        /// </summary>
        System.Windows.Threading.DispatcherTimer disTimer = new System.Windows.Threading.DispatcherTimer();
        /// <summary>
        /// One-minute reminder timer. It runs only while some unfinished task has a reminder time
        /// in the future.
        /// </summary>
        System.Windows.Threading.DispatcherTimer disTimerRemind = new System.Windows.Threading.DispatcherTimer();
        /// <summary>
        /// Earliest future reminder found by initialDisTimerRemind, or null when there is none.
        /// </summary>
        TaskMode recentlyRemindTask = null;
        /// <summary>
        /// Every taskinfo row for the user. All counts, lists and reminder lookups filter this
        /// in-memory copy with DataTable.Select instead of querying again. It stays null if the
        /// load fails.
        /// </summary>
        private System.Data.DataTable taskDt;
        /// <summary>
        /// Whole days since the stored programStartTime, with the day of first launch counted as 1.
        /// </summary>
        private int useDays = 0;
        TaskDetails taskDetails;
        /// <summary>
        /// Task being counted down, or null when idle. The reminder tick compares against it so the
        /// running task is not reminded.
        /// </summary>
        TaskMode CurrentTask = null;
        private bool isExecuting = false;//计时任务是否正在进行
        private bool isNormal = true;//计时任务是否正常度过
        /// <summary>
        /// Floating sprite shown while the window is minimized. Its openMainWindow event restores
        /// this window.
        /// </summary>
        private AppSprite appSprite = new AppSprite();
        /// <summary>
        /// Set by ShowSprite. While true, the countdown and data refresh also push their values
        /// into the sprite.
        /// </summary>
        private bool spriteIsDisplay = false;
        /// <summary>
        /// 构造函数
        /// </summary>
        public MainWindow()
        {
            Start.Init();
            InitializeComponent();
            #region 托盘菜单

            initialTray();
            this.StateChanged += SysTray_StateChanged;
            appSprite.openMainWindow += OpenMainWindow;
            #endregion
            // Must be read before initialTaskData below, because the task query filters by it.
            UserID = Vars.UserId;

            //添加程序启动时间
            if (AppInfo.Get("programStartTime") == null || AppInfo.Get("programStartTime") == "") {
                // Written only when no start time is stored yet, so later launches keep the first
                // one and the day count in the bottom bar keeps growing.
                AppInfo.Set("programStartTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            }
            Vars.MainWindow = this;

            // The countdown steps once per second and reminders are checked once per minute. Both
            // intervals are set before initialTaskData, which may start the reminder timer.
            disTimer.Interval = new TimeSpan(0, 0, 0, 1);
            disTimerRemind.Interval = new TimeSpan(0, 0, 1, 0);
            //初始化数据
            initialData();
            // 初始化任务数据
            initialTaskData();
            // Completion sound, loaded from the Sounds folder beside the executable. It plays when
            // the countdown reaches zero and BtnReturn_Click stops it.
            mediaElement.Source = new Uri(AppDomain.CurrentDomain.BaseDirectory + "Sounds/finish.mp3");
            TextBTaskContent.Focus();
        }

        /// <summary>
        /// 托盘
        /// </summary>
        private void initialTray()
        {
            // Builds the tray icon with a double-click restore and a two-entry context menu.
            notifyIcon = new System.Windows.Forms.NotifyIcon();
            notifyIcon.BalloonTipText = "番茄时钟运行中...";       // 气泡提示
            notifyIcon.Text = "番茄时钟";
            notifyIcon.Visible = true;
            notifyIcon.Icon = TomatoClock.Properties.Resources.logo;
            notifyIcon.MouseDoubleClick += notifyIcon_MouseClick;     // 鼠标双击
            // 初始化contextMenu
            System.Windows.Forms.MenuItem quit = new System.Windows.Forms.MenuItem("退出");  // 创建退出菜单
            quit.Click += exit_Click;  // 菜单单击

            System.Windows.Forms.MenuItem show = new System.Windows.Forms.MenuItem("显示主窗口");  // 创建显示菜单
            show.Click += show_Click;  // 菜单单击

            // The array order sets the menu order: show first, then exit.
            System.Windows.Forms.MenuItem[] menus = new System.Windows.Forms.MenuItem[] { show, quit };
            notifyIcon.ContextMenu = new System.Windows.Forms.ContextMenu(menus);  // 托盘菜单加入quit
        }

        private void show_Click(object sender, EventArgs e)
        {
            // Undoes the hiding done on minimize. Setting WindowState to Normal raises
            // StateChanged, and SysTray_StateChanged then makes the window visible and closes the
            // sprite.
            ShowInTaskbar = true;              //程序任务栏的显示，默认为显示
            Show();
            WindowState = WindowState.Normal;
            Activate();
        }

        /// <summary>
        /// 托盘鼠标监听
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void notifyIcon_MouseClick(Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Same restore sequence as the tray menu's show entry.
            ShowInTaskbar = true;              //程序任务栏的显示，默认为显示
            Show();
            WindowState = WindowState.Normal;
            Activate();
        }

        private void SysTray_StateChanged(object sender, EventArgs e)
        {
            // Minimizing hides the window completely so it cannot be restored from the taskbar,
            // and the sprite takes its place. Any other state shows the window and closes the
            // sprite.
            if (WindowState == WindowState.Minimized)
            {
                Visibility = Visibility.Hidden;//隐藏主窗体，使用户不能通过任务栏显示界面
                ShowSprite();
            }
            else
            {
                Visibility = Visibility.Visible;
                if (appSprite != null)
                {
                    appSprite.closeSprite();//关闭精灵控件
                }
            }
        }

        /// <summary>
        /// 退出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void exit_Click(object sender, EventArgs e)
        {
            // Both branches ask for confirmation before Environment.Exit, which ends the process
            // at once. The warning while running is there because only starttime has been written
            // and the countdown cannot be resumed.
            if (isExecuting)
            {
                var result = CustomMessageBox.Show("当前有正在执行的任务，退出后任务将需重新开始，确定退出吗？", "提示", MessageBoxButton.OKCancel, MessageBoxImage.Information);
                if (result == MessageBoxResult.OK)
                {
                    System.Environment.Exit(0);
                }
            }
            else
            {
                var result = CustomMessageBox.Show("确定退出吗?", "提示", MessageBoxButton.OKCancel, MessageBoxImage.Information);
                if (result == MessageBoxResult.OK)
                {
                    System.Environment.Exit(0);
                }
            }
        }

        /// <summary>
        /// 窗口状态发生改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainWindow_StateChanged(object sender, EventArgs e)
        {
            // Handles minimizing the same way as SysTray_StateChanged, but leaves the other states
            // untouched.
            if (WindowState == WindowState.Minimized)
            {
                Visibility = Visibility.Hidden;
                ShowSprite();
            }
        }

        /// <summary>
        /// 根据任务状态设置控件的可见性
        /// </summary>
        /// <param name="t"></param>
        private void setTaskControlState(ref TaskMode t)
        {
            //添加任务
            if (t.IsFinish == false)
            {
                // Exactly one of the two markers is visible: unfinished tasks show the start
                // control and finished ones show the finish marker.
                t.IsFinishVisible = Visibility.Collapsed;
                t.IsStartVisible = Visibility.Visible;
            }
            else
            {
                t.IsFinishVisible = Visibility.Visible;
                t.IsStartVisible = Visibility.Collapsed;
            }
        }
        /// <summary>
        /// 初始化
        /// </summary>
        private void initialData()
        {
            // The seven presets run from 5 to 35 minutes in steps of 5.
            TaskTimeList = new List<string>();
            TaskTimeList.Add("5分钟");
            TaskTimeList.Add("10分钟");
            TaskTimeList.Add("15分钟");
            TaskTimeList.Add("20分钟");
            TaskTimeList.Add("25分钟");
            TaskTimeList.Add("30分钟");
            TaskTimeList.Add("35分钟");

            TaskTimeList.ForEach(item => CmbTaskTime.Items.Add(item));
            // Index 4 is "25分钟", the default. RefeshTaskData and BtnAdd_Click reset to the same
            // index.
            CmbTaskTime.SelectedIndex = 4;
        }

        /// <summary>
        /// Callback for TaskDetails' refeshTaskData event. It reloads all task data and restores
        /// the default duration.
        /// </summary>
        private void RefeshTaskData()
        {
            initialTaskData();
            CmbTaskTime.SelectedIndex = 4;
        }

        /// <summary>
        /// 初始化任务数据
        /// </summary>
        private void initialTaskData()
        {
            // Resets the header to the app name. BtnTaskStart_Click replaces it with the running
            // task's content.
            Txt_Name.Text = "小艾番茄时钟";
            //获取任务数据
            getTaskData();
            // Stops when loading failed, since every step below filters taskDt. Order matters
            // further down: initialDoNextData must fill TextBDoNextNum before initialBottomData
            // and the sprite read it.
            if (taskDt == null) return;
            //初始化完成任务数量时长
            initialDayFinishData();
            //初始化未完成任务数量时长
            initialDoNextData();
            //初始化任务列表
            initialTaskList();
            //初始化底部栏信息
            initialBottomData();
            //重新初始化任务提醒
            initialDisTimerRemind();
            //如果精灵正在显示，同时刷新精灵中的数据
            if (spriteIsDisplay)
            {
                appSprite.displayNormal(TextBDoNextDuration.Text, TextBDoNextNum.Text);
            }
        }

        private void getTaskData()
        {
            try
            {
                SOLMEREN.Tools.Log.Write("获取数据：" + UserID);
                // Rows come back ordered by id and then by isfinish, but each list below sorts
                // again on its own.
                taskDt = SOLMEREN.Tools.DataBase.ExecuteDataTable(String.Format("SELECT * FROM taskinfo WHERE userid = '{0}' ORDER BY id, isfinish DESC", (UserID ?? "").Replace("'", "''")));
            }
            catch (Exception ex)
            {
                SOLMEREN.Tools.Log.Write("获取数据：" + ex.Message);
                CustomMessageBox.Show("获取数据出错：" + ex.Message + "，请退出程序重新打开", "提示", MessageBoxButton.OK);
                // Closing here leaves taskDt unset, so initialTaskData stops there.
                this.Close();
            }
        }

        private void initialTaskList()
        {
            // Today's view holds every unfinished task plus any task whose endtime is at or after
            // today's midnight. The fixed-width "yyyy-MM-dd HH:mm:ss" format keeps text order the
            // same as time order.
            TaskTitle.Text = "任务[" + DateTime.Now.Date.ToString("yyyy-MM-dd") + "]：";
            string strWhere = "isfinish = '0' or endtime >= '" + DateTime.Now.Date.ToString("yyyy-MM-dd HH:mm:ss") + "'";

            // Unfinished tasks (isfinish 0) come first, then the highest id within each group.
            DataRow[] rows = taskDt.Select(strWhere).OrderBy(x => x["isfinish"]).ThenByDescending(x => x["id"]).ToArray();
            taskModeList.Clear();
            ListBoxTask.Items.Clear();
            // An empty result shows the "没有任务信息" tip instead of a list.
            if (taskDt != null && rows.Length > 0)
            {
                queryTip.Visibility = Visibility.Hidden;
                for (int i = 0; i < rows.Length; i++)
                {
                    TaskMode t = initialTaskMode(rows[i]);
                    taskModeList.Add(t);
                    ListBoxTask.Items.Add(t);
                }
            }
            else
            {
                queryTip.Text = "没有任务信息";
                queryTip.Visibility = Visibility.Visible;
            }
        }

        private void initialTaskListByDate(DateTime selecteddate)
        {
            TaskTitle.Text = "任务[" + selecteddate.Date.ToString("yyyy-MM-dd") + "]：";
            // The window runs from the selected day's midnight up to, but not including, the next
            // day's midnight. A task is listed if it ended, started or was created inside that
            // window.
            DateTime endDate = selecteddate.AddDays(1);
            string strWhere = " (endtime >= '" + selecteddate.ToString("yyyy-MM-dd HH:mm:ss") + "' and endtime< '" + endDate.ToString("yyyy-MM-dd HH:mm:ss") + "') or (starttime >= '" + selecteddate.ToString("yyyy-MM-dd HH:mm:ss") + "' and starttime< '" + endDate.ToString("yyyy-MM-dd HH:mm:ss") + "') or (createtime >= '" + selecteddate.ToString("yyyy-MM-dd HH:mm:ss") + "' and createtime< '" + endDate.ToString("yyyy-MM-dd HH:mm:ss") + "') ";
            // Sorted the same way as today's list.
            DataRow[] rows = taskDt.Select(strWhere).OrderBy(x => x["isfinish"]).ThenByDescending(x => x["id"]).ToArray();
            taskModeList.Clear();
            ListBoxTask.Items.Clear();
            if (taskDt != null && rows.Length > 0)
            {
                queryTip.Visibility = Visibility.Hidden;
                for (int i = 0; i < rows.Length; i++)
                {
                    TaskMode t = initialTaskMode(rows[i]);
                    taskModeList.Add(t);
                    ListBoxTask.Items.Add(t);
                }
            }
            else
            {
                queryTip.Text = "没有任务信息";
                queryTip.Visibility = Visibility.Visible;
            }
        }

        private void initialDayFinishData()
        {
            // Finished tasks whose endtime falls on or after today's midnight, so the count covers
            // today only.
            DataRow[] dayFinishRows = taskDt.Select("isfinish = '1' and endtime >= '" + DateTime.Now.Date.ToString("yyyy-MM-dd HH:mm:ss") + "'");
            TextBDayFinishNum.Text = dayFinishRows.Length.ToString();

            int dayFinishDuration = 0;
            for (int i = 0; i < dayFinishRows.Length; i++)
            {
                // Timespans are stored as "N:00", so only the part before the colon is summed; for
                // example "25:00" adds 25 minutes.
                string[] ts = dayFinishRows[i]["timespan"].ToString().Split(':');
                dayFinishDuration += Convert.ToInt32(ts[0].ToString());
            }
            // Totals above 60 minutes split into hours and minutes. For example, 150 gives
            // "2小时30分钟" and 120 gives "2小时". Exactly 60 stays "60分钟" because the test is strictly
            // greater.
            if (dayFinishDuration > 60)
            {
                if (dayFinishDuration % 60 > 0)
                {
                    TextBDayFinishDuration.Text = (dayFinishDuration / 60).ToString() + "小时" + (dayFinishDuration % 60).ToString() + "分钟";
                }
                else
                {
                    TextBDayFinishDuration.Text = (dayFinishDuration / 60).ToString() + "小时";
                }
            }
            else
            {
                TextBDayFinishDuration.Text = dayFinishDuration.ToString() + "分钟";
            }
        }

        private void initialDoNextData()
        {
            // Every unfinished task counts, whatever its date. These totals also feed the bottom
            // bar and the sprite.
            DataRow[] doNextRows = taskDt.Select("isfinish = '0'");
            TextBDoNextNum.Text = doNextRows.Length.ToString();
            int doNextDuration = 0;
            for (int i = 0; i < doNextRows.Length; i++)
            {
                // Same minute summing and formatting as initialDayFinishData.
                string[] ts = doNextRows[i]["timespan"].ToString().Split(':');
                doNextDuration += Convert.ToInt32(ts[0].ToString());
            }
            if (doNextDuration > 60)
            {
                if (doNextDuration % 60 > 0)
                {
                    TextBDoNextDuration.Text = (doNextDuration / 60).ToString() + "小时" + (doNextDuration % 60).ToString() + "分钟";
                }
                else
                {
                    TextBDoNextDuration.Text = (doNextDuration / 60).ToString() + "小时";
                }
            }
            else
            {
                TextBDoNextDuration.Text = doNextDuration.ToString() + "分钟";
            }
        }

        private void initialBottomData()
        {
            DataRow[] bottomRows = taskDt.Select("isfinish = '1'");
            // Subtracts the midnight of the first-launch date from now and adds one. Example:
            // first launch yesterday at 23:00, now 08:00 today: 1 day 8 hours gives Days = 1, so
            // useDays = 2.
            useDays = DateTime.Now.Subtract(Convert.ToDateTime(AppInfo.Get("programStartTime").ToString()).Date).Days + 1;
            // Reuses TextBDoNextNum, so initialDoNextData must run before this.
            TextBBottom.Text = "已使用" + useDays.ToString() + "天，共完成" + bottomRows.Length.ToString() + "个任务，" + TextBDoNextNum.Text + "个未完成";
        }

        private void initialDisTimerRemind()
        {
            // Picks unfinished tasks whose reminder is non-empty and still in the future, earliest
            // first. Reminders already passed are left out.
            DataRow[] rows = taskDt.Select(" isfinish = '0' AND remindtime <> '' AND remindtime>'" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "' ").OrderBy(x => x["remindtime"]).ToArray();
            if (rows.Length > 0)
            {
                recentlyRemindTask = initialTaskMode(rows[0]);
                // The timer is started only if it is stopped. Removing the handler before adding
                // it keeps exactly one handler attached across restarts.
                if (!disTimerRemind.IsEnabled)
                {
                    disTimerRemind.Tick -= new EventHandler(disTimerRemind_Tick);
                    disTimerRemind.Tick += new EventHandler(disTimerRemind_Tick);
                    disTimerRemind.Start();
                }
            }
            else
            {
                // With no future reminder left, the timer stops until a later refresh finds one.
                recentlyRemindTask = null;
                disTimerRemind.Stop();
            }
        }

        private TaskMode initialTaskMode(DataRow dr)
        {
            // Every column is copied as text. Only issuspend and isfinish become booleans, true
            // when the stored value is "1".
            TaskMode t = new TaskMode
            {
                Id = dr["id"].ToString(),
                TaskContent = dr["content"].ToString(),
                StartTime = dr["starttime"].ToString(),
                EndTime = dr["endtime"].ToString(),
                TaskDuration = dr["timespan"].ToString(),
                TaskState = dr["taskstate"].ToString(),
                RemindTime = dr["remindtime"].ToString(),
                IsSuspend = dr["issuspend"].ToString() == "1" ? true : false,
                IsFinish = dr["isfinish"].ToString() == "1" ? true : false,
                PassedTime = dr["passedtime"].ToString(),
                CreateTime = dr["createtime"].ToString()
            };
            // Sets the start/finish visibility from IsFinish before the model is listed.
            setTaskControlState(ref t);
            return t;
        }

        /// <summary>
        /// 任务提醒
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void disTimerRemind_Tick(object sender, EventArgs e)
        {
            DateTime tempDt = DateTime.Now;
            // The timer ticks once a minute, so the reminder fires on the first tick at or after
            // the reminder time, even one that comes late.
            if (tempDt >= Convert.ToDateTime(recentlyRemindTask.RemindTime))
            {
                // Skips the popup when the reminded task is the one counting down right now.
                if (recentlyRemindTask != null && (CurrentTask == null || (CurrentTask != null && !recentlyRemindTask.Id.Equals(CurrentTask.Id))))
                {
                    RemindWindow remindWindow = new RemindWindow(recentlyRemindTask);
                    remindWindow.Show();
                }
                // Scans again now that this reminder time has passed. The next earliest reminder
                // is chosen, or the timer stops if none remains.
                initialDisTimerRemind();
            }
        }
        /// <summary>
        /// 鼠标按下时拖动窗体
        /// </summary>
        /// <param name="sender">控件本身</param>
        /// <param name="e">鼠标事件参数</param>
        private void Move(object sender, MouseButtonEventArgs e)
        {
            // Drags the borderless window only with the left button held. Marking the event
            // handled stops it from routing further.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                //拖动窗体。
                DragMove();
                e.Handled = true;
            }
        }
        /// <summary>
        /// 最小化按钮触发事件(最小化到托盘)
        /// </summary>
        /// <param name="sender">控件本身</param>
        /// <param name="e">RoutedEventArgs事件参数</param>
        private void Min_Click(object sender, RoutedEventArgs e)
        {
            // Minimizing raises StateChanged, which hides the window and shows the sprite.
            WindowState = WindowState.Minimized;
        }
        /// <summary>
        /// 显示精灵控件
        /// </summary>
        private void ShowSprite()
        {
            // Chooses the sprite view: the countdown while running, the pending totals while
            // isNormal, and otherwise the finished view. isNormal is false from a natural finish
            // until Return is clicked.
            spriteIsDisplay = true;
            if (isExecuting)
            {
                appSprite.displayExecuting(TextBkCurrentTime.Text);
            }
            else if (isNormal)
            {
                appSprite.displayNormal(TextBDoNextDuration.Text, TextBDoNextNum.Text);
            }
            else
            {
                appSprite.displayFinish();
            }
            Sprite.Show(appSprite);
        }

        /// <summary>
        /// 打开主窗口
        /// </summary>
        private void OpenMainWindow()
        {
            // Raised from the sprite. Setting Normal triggers StateChanged, which makes the window
            // visible and closes the sprite.
            Show();//主窗体的显示
            WindowState = WindowState.Normal;
            Activate();
        }
        /// <summary>
        /// 关闭按钮触发事件(程序关闭退出)
        /// </summary>
        /// <param name="sender">控件本身</param>
        /// <param name="e">RoutedEventArgs事件参数</param>
        private void Close_Click(object sender, RoutedEventArgs e)
        {
            // The window's close button goes through the same confirmation as the tray exit.
            exit_Click(null, null);

        }

        private void BtnAdd_Click(object sender, RoutedEventArgs e)
        {
            //校验
            string strTaskContent = TextBTaskContent.Text.Trim();
            // Content made only of whitespace is rejected, because the text is trimmed first.
            if (string.IsNullOrEmpty(strTaskContent))
            {
                CustomMessageBox.Show("任务内容不能为空。", "提示", MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }
            if (string.IsNullOrEmpty(CmbTaskTime.Text))
            {
                CustomMessageBox.Show("请选择任务时长。", "提示", MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }
            // Turns the label into the stored timespan; for example "25分钟" becomes "25:00".
            string strTaskSpan = CmbTaskTime.Text.Replace("分钟", ":00");

            //异步操作
            Action action = () =>
            {
                try
                {
                    // Runs on a thread-pool thread through the delegate's BeginInvoke, and all UI
                    // work is sent back through Dispatcher. The new row is "未开始", not suspended
                    // and not finished, with starttime and endtime left unset.
                    DataBase.ExecuteNonQuery(String.Format("INSERT INTO taskinfo ( userid, content, timespan, taskstate, issuspend, isfinish, createtime) VALUES ('{0}','{1}','{2}','{3}','{4}','{5}','{6}'); ",
                    (UserID ?? "").Replace("'", "''"), strTaskContent.Replace("'", "''"), strTaskSpan.Replace("'", "''"), "未开始", "0", "0", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")));
                    SOLMEREN.Tools.Log.Write("任务添加：" + strTaskContent);
                    // 更新界面
                    Dispatcher.BeginInvoke(new Action(() =>
                    {
                        TextBTaskContent.Text = "";
                        CmbTaskTime.SelectedIndex = 4;
                        // Reloads so the new row and the updated totals appear.
                        initialTaskData();
                    }));
                }
                catch (Exception ex)
                {
                    Dispatcher.BeginInvoke(new Action(() =>
                    {
                        SOLMEREN.Tools.Log.Write("任务添加：" + ex.Message);
                        CustomMessageBox.Show(ex.Message, "提示", MessageBoxButton.OK, MessageBoxImage.Error);
                    }));
                }
            };
            action.BeginInvoke(null, null);
        }

        private void DockPanel_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Each list row's DataContext is its TaskMode.
            DockPanel dp = (DockPanel)sender;
            TaskMode t = (TaskMode)dp.DataContext;
            taskDetails = new TaskDetails(t);
            // Removing the handler before adding it keeps a single subscription to the refresh
            // callback.
            taskDetails.refeshTaskData -= new TaskDetails.RefeshTaskData(RefeshTaskData);
            taskDetails.refeshTaskData += new TaskDetails.RefeshTaskData(RefeshTaskData);
            taskDetails.Owner = this;
            // The dialog is modal; it can trigger RefeshTaskData to reload this window's data.
            taskDetails.ShowDialog();
        }

        private void BtnTaskStart_Click(object sender, RoutedEventArgs e)
        {
            // The flags and the suspend button are set at once, before the start time is saved.
            isExecuting = true;
            BtnSuspend.Visibility = Visibility.Visible;
            BtnContinue.Visibility = Visibility.Hidden;
            Button btn = (Button)sender;
            CurrentTask = (TaskMode)btn.DataContext;
            Txt_Name.Text = CurrentTask.TaskContent;

            currentTaskSpan = CurrentTask.TaskDuration;
            // Pads a single-digit minute so the display has two digits; for example "5:00" (4
            // characters) becomes "05:00".
            if (currentTaskSpan.Length < 5)
            {
                currentTaskSpan = "0" + currentTaskSpan;
            }
            TextBkCurrentTime.Text = currentTaskSpan;

            //异步操作
            Action action = () =>
            {
                try
                {
                    // Removing the handler before adding it keeps exactly one tick handler across
                    // repeated starts.
                    disTimer.Tick -= new EventHandler(disTimer_Tick);
                    disTimer.Tick += new EventHandler(disTimer_Tick);
                    disTimer.Start();
                    // Only starttime is recorded at start; elapsed time is not saved while the
                    // countdown runs.
                    DataBase.ExecuteNonQuery(String.Format(
                    "UPDATE taskinfo SET starttime = '{0}' WHERE id = '{1}'; ",
                    DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), CurrentTask.Id));
                    SOLMEREN.Tools.Log.Write("任务开始：" + CurrentTask.TaskContent);
                    // 更新界面
                    Dispatcher.BeginInvoke(new Action(() =>
                    {
                        // Swaps the task list for the countdown panel and hides the close button
                        // until the task ends.
                        SPTaskTimeDisplay.Visibility = Visibility.Visible;
                        GridTaskMain.Visibility = Visibility.Hidden;
                        Close.Visibility = Visibility.Hidden;

                        SPExecuting.Visibility = Visibility.Visible;
                        TextBIsFinishTip.Text = "";
                        SPFinishTip.Visibility = Visibility.Hidden;
                        BtnReturn.Visibility = Visibility.Hidden;

                        BtnContinue.Visibility = Visibility.Hidden;
                        e.Handled = true;
                    }));
                }
                catch (Exception ex)
                {
                    Dispatcher.BeginInvoke(new Action(() =>
                    {
                        CustomMessageBox.Show("任务开始失败：" + ex.Message, "提示", MessageBoxButton.OK, MessageBoxImage.Error);
                        SOLMEREN.Tools.Log.Write("任务开始失败：" + ex.Message);
                        e.Handled = true;
                    }));
                }
            };
            action.BeginInvoke(null, null);
            e.Handled = true;
        }

        private void disTimer_Tick(object sender, EventArgs e)
        {
            // Parses currentTaskSpan as minutes:seconds on each tick and writes it back
            // reformatted.
            string[] spans = currentTaskSpan.Split(':');
            int minute = Convert.ToInt32(spans[0]);
            int second = Convert.ToInt32(spans[1]);
            string seconds = "";
            string minutes = "";
            //分钟，秒钟都为0是说明倒计时时间到
            if (minute > 0 || second > 0)
            {
                // Seconds from 1 to 10 are decremented and zero-padded, so "24:10" becomes
                // "24:09". Larger seconds just drop by one, so "24:30" becomes "24:29". Zero
                // seconds borrows a minute, so "25:00" becomes "24:59".
                if (second > 0 && second < 11)
                {
                    second--;
                    seconds = "0" + second.ToString();
                }
                else if (second > 10)
                {
                    second--;
                    seconds = second.ToString();
                }
                else
                {
                    minute--;
                    seconds = "59";
                }

                // Pads the minute to two digits, so 9 shows as "09".
                if (minute < 10)
                {
                    minutes = "0" + minute.ToString();
                }
                else
                {
                    minutes = minute.ToString();
                }

                currentTaskSpan = minutes + ":" + seconds;
                // Keeps the sprite's countdown in step while the window is minimized.
                if (spriteIsDisplay)
                {
                    appSprite.displayExecuting(currentTaskSpan);
                }
                base.Dispatcher.BeginInvoke(new Action(() =>
                {
                    TextBkCurrentTime.Text = currentTaskSpan;
                }));

            }
            else
            {
                try
                {
                    // At 00:00 the timer stops first, so no further tick sees the zero again. The
                    // row is then saved as finished with the current time as endtime.
                    disTimer.Stop();

                    DateTime finishTime = DateTime.Now;
                    DataBase.ExecuteNonQuery(String.Format("UPDATE taskinfo SET isfinish = '1', taskstate = '已完成', endtime = '{0}' WHERE id = '{1}'; ",
                    finishTime.ToString("yyyy-MM-dd HH:mm:ss"), CurrentTask.Id));
                    SOLMEREN.Tools.Log.Write("任务结束：" + CurrentTask.TaskContent);
                    // 更新界面
                    if (spriteIsDisplay)
                    {
                        appSprite.displayFinish();
                    }
                    base.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        // Plays the sound and clears the running state. Setting isNormal to false
                        // makes the sprite show the finished view until Return resets it.
                        mediaElement.Play();
                        TextBkCurrentTime.Text = "00:00";
                        CurrentTask = null;
                        isExecuting = false;
                        isNormal = false;
                        TextBIsFinishTip.Text = finishTime.ToString("HH:mm:ss") + " 已完成";
                        SPFinishTip.Visibility = Visibility.Visible;
                        SPExecuting.Visibility = Visibility.Hidden;
                        BtnReturn.Visibility = Visibility.Visible;
                    }));
                }
                catch (Exception ex)
                {
                    // On a failed save, Return and Close are shown so the user can leave the
                    // countdown screen.
                    base.Dispatcher.BeginInvoke(new Action(() =>
                    {

                        TextBkCurrentTime.Text = "00:00";
                        CustomMessageBox.Show("任务完成失败：" + ex.Message, "提示", MessageBoxButton.OK, MessageBoxImage.Error);
                        SOLMEREN.Tools.Log.Write("任务完成失败：" + ex.Message);
                        SPExecuting.Visibility = Visibility.Hidden;
                        BtnReturn.Visibility = Visibility.Visible;
                        Close.Visibility = Visibility.Visible;
                    }));
                }


            }
        }

        private void BtnSuspend_Click(object sender, RoutedEventArgs e)
        {
            if (disTimer.IsEnabled)
            {
                // Pausing only disables the timer and leaves currentTaskSpan as it is, so Continue
                // resumes from the same remaining time. Nothing is written to the database.
                disTimer.IsEnabled = false;
            }
            BtnSuspend.Visibility = Visibility.Hidden;
            BtnContinue.Visibility = Visibility.Visible;
        }


        private void BtnContinue_Click(object sender, RoutedEventArgs e)
        {
            if (!disTimer.IsEnabled)
            {
                // Re-enables the same timer. Its handler is still attached from the start.
                disTimer.IsEnabled = true;
            }
            BtnSuspend.Visibility = Visibility.Visible;
            BtnContinue.Visibility = Visibility.Hidden;
        }

        private void BtnFinish_Click(object sender, RoutedEventArgs e)
        {
            // Early finish asks for confirmation, then writes the same finished state as a natural
            // finish with the current time as endtime. It plays no sound and shows no finish tip,
            // and returns straight to the list.
            if (CustomMessageBox.Show("确认提前完成任务？", "提示", MessageBoxButton.OKCancel, MessageBoxImage.Information) == MessageBoxResult.OK)
            {
                //异步操作
                Action action = () =>
                {
                    try
                    {
                        disTimer.Stop();
                        SOLMEREN.Tools.Log.Write("读秒定时器stop");
                        DataBase.ExecuteNonQuery(String.Format("UPDATE taskinfo SET isfinish = '1', taskstate = '已完成', endtime = '{0}' WHERE id = '{1}'; ",
                        DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), CurrentTask.Id));
                        SOLMEREN.Tools.Log.Write("任务提前结束：" + CurrentTask.TaskContent);
                        // Cleared before the UI refresh so the reminder tick no longer treats this
                        // task as running.
                        CurrentTask = null;
                        // 更新界面
                        base.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            isExecuting = false;
                            initialTaskData();
                            SPTaskTimeDisplay.Visibility = Visibility.Hidden;
                            GridTaskMain.Visibility = Visibility.Visible;
                            Close.Visibility = Visibility.Visible;
                        }));
                    }
                    catch (Exception ex)
                    {
                        base.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            CustomMessageBox.Show("任务完成失败：" + ex.Message, "提示", MessageBoxButton.OK, MessageBoxImage.Error);
                            SOLMEREN.Tools.Log.Write("任务完成失败：" + ex.Message);
                        }));
                    }

                };
                action.BeginInvoke(null, null);
            }
        }

        private void BtnReturn_Click(object sender, RoutedEventArgs e)
        {
            // Leaves the finish screen. isNormal goes back to true so the sprite shows totals
            // again, and the completion sound is stopped.
            isExecuting = false;
            isNormal = true;
            CurrentTask = null;
            initialTaskData();
            SPTaskTimeDisplay.Visibility = Visibility.Hidden;
            GridTaskMain.Visibility = Visibility.Visible;
            Close.Visibility = Visibility.Visible;
            mediaElement.Stop();
        }

        private void DatePHistoryTask_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            // A cleared picker (null) changes nothing.
            if (((DatePicker)sender).SelectedDate != null)
            {
                DateTime tempDt = ((DatePicker)sender).SelectedDate.Value;
                // Today or a later date shows today's list; an earlier date shows only the tasks
                // touched on that day.
                if (tempDt.CompareTo(DateTime.Now.Date) >= 0)
                {
                    initialTaskList();
                }
                else
                {
                    initialTaskListByDate(((DatePicker)sender).SelectedDate.Value);
                }
            }
        }
    }
}
