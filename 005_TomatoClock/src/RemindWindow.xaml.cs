using System;
using System.Windows;
using System.Windows.Controls;
using System.Threading;
using System.Windows.Threading;

namespace TomatoClock
{
    /// <summary>
    /// RemindWindow.xaml 的交互逻辑
    /// </summary>
    public partial class RemindWindow : Window
    {
        DispatcherTimer disRTimer = new DispatcherTimer();


        public RemindWindow()
        {
            InitializeComponent();
        }

        public RemindWindow(TaskMode remindTask)
        {
            InitializeComponent();
            this.Topmost = true;
            TaskContent.Text = remindTask.TaskContent;
            disRTimer.Interval = new TimeSpan(0, 0, 0, 1);
            disRTimer.Tick -= disRTimer_Tick;
            disRTimer.Tick += disRTimer_Tick;
            disRTimer.Start();
            mediaElement.Source = new Uri(AppDomain.CurrentDomain.BaseDirectory + "Sounds/remind.mp3");
            mediaElement.Play();
        }

        void disRTimer_Tick(object sender, EventArgs e)
        {
            shakewindow();
        }

        private void shakewindow()
        {
            Random rd = new Random((int)DateTime.Now.Ticks);
            Point temp = new Point(this.Top, this.Left);
            for (int i = 0; i < 40; i++)
            {
                this.Top = temp.X + rd.Next(8) - 4;
                this.Left = temp.Y + rd.Next(8) - 4;
                Thread.Sleep(10);
                this.Top = temp.X;
                this.Left = temp.Y;
                Thread.Sleep(10);
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            mediaElement.Stop();
            this.disRTimer.Stop();
            this.Close();
        }

        private void mediaElement_MediaOpened(object sender, RoutedEventArgs e)
        {
        }
    }
}
