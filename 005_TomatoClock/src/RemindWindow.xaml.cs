/*
 * A topmost reminder window that shows a task's content and plays remind.mp3 from the application
 * folder. It also shakes itself once a second until it is dismissed. A DispatcherTimer runs the
 * shakes on the UI thread. The button stops the sound and the timer before it closes the window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;

namespace TomatoClock
{
    /// <summary>
    /// RemindWindow.xaml 的交互逻辑
    /// </summary>
    public partial class RemindWindow : Window
    {
        DispatcherTimer disRTimer = new DispatcherTimer();
        bool shaking;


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
            // Removing the handler before adding it keeps a single subscription, so each tick
            // triggers only one shake.
            disRTimer.Tick -= disRTimer_Tick;
            disRTimer.Tick += disRTimer_Tick;
            disRTimer.Start();
            // Closing by the title bar stops the shaking as the button does.
            Closed += delegate { disRTimer.Stop(); };
            mediaElement.Source = new Uri(AppDomain.CurrentDomain.BaseDirectory + "Sounds/remind.mp3");
            mediaElement.Play();
        }

        void disRTimer_Tick(object sender, EventArgs e)
        {
            shakewindow();
        }

        // Waits between moves without blocking the window; a tick during a shake starts none.
        private async void shakewindow()
        {
            if (shaking) return;
            shaking = true;
            Random rd = new Random((int)DateTime.Now.Ticks);
            // X holds Top and Y holds Left; the window returns to this saved position after each
            // jitter.
            Point temp = new Point(this.Top, this.Left);
            for (int i = 0; i < 40; i++)
            {
                // rd.Next(8) returns 0 to 7, so the offset runs from -4 to +3 pixels. The 40
                // rounds, each with two 10 ms waits, take at least 0.8 s.
                this.Top = temp.X + rd.Next(8) - 4;
                this.Left = temp.Y + rd.Next(8) - 4;
                await Task.Delay(10);
                this.Top = temp.X;
                this.Left = temp.Y;
                await Task.Delay(10);
            }
            shaking = false;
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
