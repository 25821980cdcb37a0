/*
 * A dialog for viewing and editing one task from the taskinfo table. The constructor that takes a
 * TaskMode fills the controls, and the buttons update, re-create or delete the row. Each database
 * write runs off the UI thread through Action.BeginInvoke. It then returns to the UI thread
 * through Dispatcher, either to call refeshTaskData and close, or to log and show the error. A
 * finished task is read-only and shows Add instead of Save. The owner must assign refeshTaskData
 * before any write succeeds, because it is called without a null check.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Documents;
using SOLMEREN.Tools;
using HandyControl.Data;
using System.Windows.Controls;
using System.Collections.Generic;

namespace TomatoClock
{
    /// <summary>
    /// TaskDetails.xaml 的交互逻辑
    /// </summary>
    public partial class TaskDetails : Window
    {
        public delegate void RefeshTaskData();

        public RefeshTaskData refeshTaskData;
        private List<string> TaskTimeList;
        /// <summary>
        /// The TaskMode constructor replaces this default instance; it is used only when the
        /// parameterless constructor runs.
        /// </summary>
        private TaskMode currentTaskMode = new TaskMode();

        public TaskDetails()
        {
            InitializeComponent();
        }

        public TaskDetails(TaskMode parameterTaskMode)
        {
            InitializeComponent();
            currentTaskMode = parameterTaskMode;
            initialData();
        }

        private void initialData()
        {
            TaskTimeList = new List<string>();
            TaskTimeList.Add("5分钟");
            TaskTimeList.Add("10分钟");
            TaskTimeList.Add("15分钟");
            TaskTimeList.Add("20分钟");
            TaskTimeList.Add("25分钟");
            TaskTimeList.Add("30分钟");
            TaskTimeList.Add("35分钟");
            // The choices run from 5 to 35 minutes in steps of 5. Index 0 selects 5 minutes until
            // the task's own value is applied below.
            TaskTimeList.ForEach(item => CmbTaskTime.Items.Add(item));
            CmbTaskTime.SelectedIndex = 0;

            TextTaskContent.Text = currentTaskMode.TaskContent;
            // The first part of TaskDuration is taken as minutes. For example, "25:00" gives
            // "25分钟", which matches the fifth item.
            string[] taskSpans = currentTaskMode.TaskDuration.Split(':');
            CmbTaskTime.Text = taskSpans[0] + "分钟";
            CmbTaskTime.DataContext = (taskSpans[0] + "分钟");
            TextTaskState.Text = currentTaskMode.TaskState;
            TextStartTime.Text = currentTaskMode.StartTime;
            TextEndTime.Text = currentTaskMode.EndTime;
            DTPRemindTime.Text = currentTaskMode.RemindTime;
            // An empty remind time maps to DateTime.MinValue. BtnSave writes the picker's text for
            // that value back as an empty remind time.
            if (string.IsNullOrEmpty(currentTaskMode.RemindTime))
            {
                DTPRemindTime.SelectedDateTime = DateTime.MinValue;
            }
            else
            {
                // Convert.ToDateTime parses with the current culture, so stored text it cannot
                // parse makes the constructor throw FormatException.
                DTPRemindTime.SelectedDateTime = Convert.ToDateTime(currentTaskMode.RemindTime);
            }

            if (currentTaskMode.IsFinish)
            {
                TextTaskContent.IsReadOnly = true;
                CmbTaskTime.IsEnabled = false;
                TextTaskState.IsEnabled = false;
                TextStartTime.IsEnabled = false;
                TextEndTime.IsEnabled = false;
                DTPRemindTime.IsEnabled = false;
                BtnSave.Visibility = Visibility.Hidden;
                BtnAdd.Visibility = Visibility.Visible;
            }
            else
            {
                BtnSave.Visibility = Visibility.Visible;
                BtnAdd.Visibility = Visibility.Hidden;
            }
            // The state field is disabled for every task, not only finished ones, so it is
            // display-only.
            TextTaskState.IsEnabled = false;
            TextBCreateTime.Text = "创建时间：" + currentTaskMode.CreateTime;
            TextTaskContent.Focus();
        }


        private void Close_Click(object sender, RoutedEventArgs e)
        {
            base.Close();
        }

        private void BtnSave_Click(object sender, RoutedEventArgs e)
        {
            string strTaskContent = TextTaskContent.Text.Trim();
            if (string.IsNullOrEmpty(strTaskContent))
            {
                CustomMessageBox.Show("任务内容不能为空。", "提示", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            if (string.IsNullOrEmpty(CmbTaskTime.Text.ToString()))
            {
                CustomMessageBox.Show("请选择任务时长。", "提示", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            // Turns the chosen label back into the stored form, the reverse of the split in
            // initialData. For example, "25分钟" becomes "25:00".
            string strTaskSpan = CmbTaskTime.Text.Replace("分钟", ":00");
            string strremindtime = null;
            // A cleared picker, or one left at DateTime.MinValue, is stored as an empty remind
            // time, which initialData reads back as MinValue.
            if (string.IsNullOrEmpty(DTPRemindTime.Text) || DTPRemindTime.Text.Equals("0001-01-01 00:00:00"))
            {
                strremindtime = "";
            }
            else
            {
                strremindtime = DTPRemindTime.Text;
            }

            // All control values are read into locals on the UI thread first, because WPF controls
            // cannot be read from the thread-pool thread the action runs on.
            Action action = () =>
            {
                try
                {
                    // Single quotes in the content and remind time are doubled so they stay inside
                    // the SQL string literals. For example, it's becomes it''s.
                    DataBase.ExecuteNonQuery(string.Format("UPDATE taskinfo SET content = '{0}', timespan = '{1}', remindtime = '{2}' WHERE id = '{3}'; ", strTaskContent.Replace("'", "''"), strTaskSpan, strremindtime.Replace("'", "''"), currentTaskMode.Id));
                    // The log records TaskContent from before the edit, not the new text, because
                    // currentTaskMode is never updated.
                    Log.Write("任务修改：" + currentTaskMode.TaskContent);
                    // Back on the UI thread, the owner reloads its data before this window closes.
                    Dispatcher.BeginInvoke(new Action(() =>
                    {
                        refeshTaskData();
                        base.Close();
                    }));
                }
                catch (Exception ex)
                {
                    Dispatcher.BeginInvoke(new Action(() =>
                    {
                        Log.Write("任务修改：" + ex.Message);
                        CustomMessageBox.Show(ex.Message, "提示", MessageBoxButton.OK, MessageBoxImage.Error);
                    }));

                }
            };
            // Starts the action on a thread-pool thread and returns at once, so the window stays
            // responsive during the write.
            action.BeginInvoke(null, null);
        }

        private void BtnAdd_Click(object sender, RoutedEventArgs e)
        {           
            string strTaskContent = TextTaskContent.Text.Trim();
            string strTaskSpan = CmbTaskTime.Text.Replace("分钟", ":00");
            Action action = () =>
            {
                try
                {
                    // Inserts a new row for Vars.UserId with state 未开始, issuspend and isfinish
                    // both 0, and the current time as createtime. The finished row stays as it
                    // was.
                    DataBase.ExecuteNonQuery(string.Format("INSERT INTO taskinfo ( userid, content, timespan, taskstate, issuspend, isfinish, createtime) VALUES ('{0}','{1}','{2}','{3}','{4}','{5}','{6}'); ", Vars.UserId, strTaskContent.Replace("'", "''"), strTaskSpan, "未开始", "0", "0", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")));
                    Log.Write("任务重启：" + strTaskContent);
                    Dispatcher.BeginInvoke(new Action(() =>
                    {
                        refeshTaskData();
                        base.Close();
                    }));
                }
                catch (Exception ex)
                {
                    Dispatcher.BeginInvoke(new Action(() =>
                    {
                        Log.Write("任务重启：" + ex.Message);
                        CustomMessageBox.Show(ex.Message, "提示", MessageBoxButton.OK, MessageBoxImage.Error);
                    }));
                }
            };
            action.BeginInvoke(null, null);
        }

        private void BtnDelete_Click(object sender, RoutedEventArgs e)
        {
            // Only OK goes on to delete; any other result leaves the task untouched.
            if (CustomMessageBox.Show("是否确认删除此任务？", "提示", MessageBoxButton.OKCancel, MessageBoxImage.Exclamation) == MessageBoxResult.OK)
            {
                Action action = () =>
                {
                    try
                    {
                        DataBase.ExecuteNonQuery(string.Format("DELETE FROM taskinfo WHERE id = '{0}'; ", currentTaskMode.Id));
                        Log.Write("任务删除：" + currentTaskMode.TaskContent);
                        Dispatcher.BeginInvoke(new Action(() =>
                        {
                            refeshTaskData();
                            base.Close();
                        }));
                    }
                    catch (Exception ex)
                    {
                        Dispatcher.BeginInvoke(new Action(() =>
                        {
                            CustomMessageBox.Show(ex.Message, "提示", MessageBoxButton.OK, MessageBoxImage.Error);
                            Log.Write("任务删除：" + ex.Message);
                        }));
                    }
                };
                action.BeginInvoke(null, null);
            }
        }

        private void DTPRemindTime_SelectedDateTimeChanged(object sender, FunctionEventArgs<DateTime?> e)
        {
            // Handles a time picked on DateTime.MinValue's date by moving that time to today.
            // MinValue itself is excluded because it means no reminder.
            if (DTPRemindTime.SelectedDateTime.HasValue && DTPRemindTime.SelectedDateTime != DateTime.MinValue && DTPRemindTime.SelectedDateTime.Value.Date == DateTime.MinValue.Date)
            {
                string strdate = DateTime.Now.Date.ToString("yyyy-MM-dd");
                // Substring(10) keeps the text after the ten-character date, that is, a space and
                // then the time. Appending it to today's date therefore gives yyyy-MM-dd HH:mm:ss.
                // If the assignment raises this handler again, the date is now today, so the
                // condition fails and nothing repeats.
                string strtime = DTPRemindTime.SelectedDateTime.Value.ToString("yyyy-MM-dd HH:mm:ss").Substring(10);
                DTPRemindTime.SelectedDateTime = Convert.ToDateTime(strdate + strtime);
            }
        }
    }
}
