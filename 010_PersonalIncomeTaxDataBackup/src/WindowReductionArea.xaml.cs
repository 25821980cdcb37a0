/*
 * Dialog for choosing a reduction area from a code-to-name map. Each entry is shown as
 * "name|code", and an existing choice can be preselected. Confirming hands the selected string to
 * the setReductionArea callback and closes with DialogResult true.
 */
using HandyControl.Controls;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace PersonalIncomeTaxDataBackup
{
    /// <summary>
    /// WindowReductionArea.xaml 的交互逻辑
    /// </summary>
    public partial class WindowReductionArea : BlurWindow
    {
        public delegate void SetReductionArea(string strArea);
        public SetReductionArea setReductionArea;

        private ObservableCollection<string> Areas = new ObservableCollection<string>();

        public WindowReductionArea()
        {
            InitializeComponent();
        }

        public WindowReductionArea(Dictionary<string, string> dicArea, string currentArea)
        {
            InitializeComponent();
            TxtbErrorTips.Visibility = Visibility.Collapsed;
            foreach (KeyValuePair<string, string> q in dicArea)
            {
                Areas.Add(q.Value + "|" + q.Key);
            }
            this.cmbArea.ItemsSource = Areas;
            // "|" means no current area; otherwise each entry containing currentArea is selected
            // in turn, so the last match wins.
            if (!currentArea.Equals("|"))
            {
                for (int i = 0; i < Areas.Count; i++ )
                {
                    if(Areas[i].Contains(currentArea))
                    {
                        this.cmbArea.SelectedIndex = i;
                    }
                }
            }

        }

        private void Move(object sender, MouseButtonEventArgs e)
        {
            // Dragging with the left button moves the borderless window.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                this.DragMove();
                e.Handled = true;
            }
        }

        private void BtnDefine_Click(object sender, RoutedEventArgs e)
        {
            // Without a selection the error tip is shown and the dialog stays open. Otherwise the
            // full "name|code" string goes to setReductionArea, which must be assigned before the
            // user confirms.
            if (cmbArea.SelectedValue == null || string.IsNullOrEmpty(cmbArea.SelectedValue.ToString()))
            {
                TxtbErrorTips.Visibility = Visibility.Visible;
                return;
            }
            else
            {
                setReductionArea(this.cmbArea.SelectedValue.ToString());
                this.DialogResult = true;
            }
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }



    }
}
