/*
 * A small panel that shows one of three bordered states: running with the remaining time, idle
 * with the next task's duration and count, or finished. The display methods queue their changes on
 * the panel's Dispatcher, so a timer or worker thread can call them. The panel can also close the
 * window that hosts it. Its close button then calls the openMainWindow delegate, which the owner
 * must assign beforehand, because a null delegate throws on that call.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace TomatoClock
{
    /// <summary>
    /// AppSprite.xaml 的交互逻辑
    /// </summary>
    public partial class AppSprite : global::HandyControl.Controls.SimplePanel
    {
        public delegate void OpenMainWindow();

        public OpenMainWindow openMainWindow;

        public AppSprite()
        {
            InitializeComponent();
        }

        public void displayExecuting(string restTime)
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                BdIsExecuting.Visibility = Visibility.Visible;
                BdIsFinish.Visibility = Visibility.Hidden;
                BdIsNormal.Visibility = Visibility.Hidden;
                TextBRestTime.Text = restTime;
            }));
        }

        public void displayNormal(string DoNextDuration, string DoNextNum)
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                BdIsExecuting.Visibility = Visibility.Hidden;
                BdIsFinish.Visibility = Visibility.Hidden;
                BdIsNormal.Visibility = Visibility.Visible;
                TextBDoNextNum.Text = DoNextNum;
                TextBDoNextDuration.Text = DoNextDuration;
            }));
        }

        public void displayFinish()
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                BdIsExecuting.Visibility = Visibility.Hidden;
                BdIsFinish.Visibility = Visibility.Visible;
                BdIsNormal.Visibility = Visibility.Hidden;
            }));
        }

        /// <summary>
        /// Finds the window that hosts the given element and closes it. A parameter that is not a
        /// DependencyObject, or an element not inside a window, leaves everything as it is.
        /// </summary>
        void Execute(object parameter)
        {
            DependencyObject _parameter = parameter as DependencyObject;
            if (_parameter != null) 
            {
                Window window = Window.GetWindow(_parameter);
                if (window != null)
                {
                    window.Close();
                }
            }
        }

        /// <summary>
        /// Closes the hosting window without calling openMainWindow, unlike the button click.
        /// </summary>
        public void closeSprite()
        {
            Execute(BtnClose);
        }

        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            Execute(sender);
            openMainWindow();
        }
    }
}
