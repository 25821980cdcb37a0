/*
 * Dialog that collects a short remark and a backup area chosen from a code-to-name map shown as
 * "name|code" entries. Confirming checks the remark length first and then the selection, showing
 * one error tip at a time. It then passes the remark and the code to the setRemark callback and
 * closes with DialogResult true. The key and selection handlers hide the matching tip once its
 * cause is fixed.
 */
using HandyControl.Controls;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using SOLMEREN.Tools;

namespace PersonalIncomeTaxDataBackup
{
    /// <summary>
    /// WindowRemark.xaml 的交互逻辑
    /// </summary>
    public partial class WindowRemark : BlurWindow
    {
        public delegate void SetRemark(string strRemark, string strAreaNum);
        public SetRemark setRemark;

        private ObservableCollection<string> Areas = new ObservableCollection<string>();

        public WindowRemark()
        {
            InitializeComponent();
            TxtbErrorTips.Visibility = Visibility.Collapsed;
        }

        /// <param name="dicArea">备案的地方，key：编码，value：地点</param>
        public WindowRemark(Dictionary<string, string> dicArea)
        {
            InitializeComponent();
            TxtbErrorTips.Visibility = Visibility.Collapsed;
            foreach (KeyValuePair<string, string> q in dicArea)
            {
                Areas.Add(q.Value + "|" + q.Key);
            }
            this.cmbArea.ItemsSource = Areas;
        }

        private void Move(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                this.DragMove();
                e.Handled = true;
            }
        }

        private void BtnDefine_Click(object sender, RoutedEventArgs e)
        {
            // A remark over 10 characters is checked first, so its tip replaces any area tip.
            if(TxtRemark.Text.Length > 10)
            {
                TxtbErrorTips.Text = "备注的字符长度不能超过10，请重新输入";
                TxtbErrorTips.Visibility = Visibility.Visible;
            }
            else if(cmbArea.SelectedValue == null || string.IsNullOrEmpty(cmbArea.SelectedValue.ToString()))
            {
                TxtbErrorTips.Text = "请选择需要备份的个税数据对应的地区";
                TxtbErrorTips.Visibility = Visibility.Visible;
            }
            else
            {
                TxtbErrorTips.Visibility = Visibility.Collapsed;
                // Only the code after '|' is passed, e.g. the entry "name|110000" gives "110000";
                // setRemark must be assigned before the user confirms.
                setRemark(TxtRemark.Text, cmbArea.SelectedValue.ToString().Split('|')[1]);
                this.DialogResult = true;
            }
        }

        private void TxtRemark_KeyDown(object sender, KeyEventArgs e)
        {
            if (e != null)
            {
                // Enter only re-checks the length: it shows the length tip while the text is still
                // too long, or hides that tip once the text fits, without confirming the dialog.
                if (e.Key == Key.Enter)
                {
                    if (TxtRemark.Text.Length > 10)
                    {
                        TxtbErrorTips.Text = "备注的字符长度不能超过10，请重新输入";
                        TxtbErrorTips.Visibility = Visibility.Visible;
                        return;
                    }
                    else if (this.TxtbErrorTips.Text.Equals("备注的字符长度不能超过10，请重新输入")
                        && this.TxtbErrorTips.Visibility == Visibility.Visible)
                    {
                        this.TxtbErrorTips.Visibility = Visibility.Collapsed;
                    }
                }
            }
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        private void cmbArea_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only the missing-area tip is hidden here, so a visible length tip stays until the
            // remark is fixed.
            if (this.TxtbErrorTips.Text.Equals("请选择需要备份的个税数据对应的地区")
                && this.TxtbErrorTips.Visibility == Visibility.Visible)
            {
                this.TxtbErrorTips.Visibility = Visibility.Collapsed;
            }
        }
    }
}
