/*
 * Feedback dialog code-behind: submitting requires a chosen type, at least 10 trimmed characters
 * of content and an 11-character phone entry, then sets isSubmitted and closes; cancelling closes
 * without setting it.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace TaxBrowser
{
    /// <summary>
    /// WinFeed.xaml 的交互逻辑
    /// </summary>
    public partial class WinFeed : HandyControl.Controls.BlurWindow
    {
        private bool isSubmitted;

        public WinFeed()
        {
            InitializeComponent();
        }

        private void Btn_QX_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// 获取选中的项位置
        /// </summary>
        /// <returns></returns>
        public int GetSelectType()
        {
            // Index order follows this array, so Rad_5 maps to 3; the first checked button wins,
            // and -1 means none is checked.
            var rads = new RadioButton[] { Rad_1, Rad_2, Rad_3, Rad_5 };
            int result = -1;
            for (int i = 0; i < rads.Length; i++)
            {
                if ((bool)rads[i].IsChecked)
                {
                    result = i;
                    break;
                }
            }
            return result;
        }
        /// <summary>
        /// 提交建议
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_TJ_Click(object sender, RoutedEventArgs e)
        {
            if (GetSelectType() == -1)
            {
                MessageBox.Show("请选择要反馈的类型？");
                return;
            }
            // Trim means surrounding spaces do not count, so "  abc  " counts as 3 characters.
            if (ContentTextBox.Text.Trim().Length < 10)
            {
                MessageBox.Show("请输入不少于10字的建议反馈内容!");
                return;
            }
            // The check is on trimmed length alone, which must be exactly 11.
            if (NumberTextBox.Text.Trim().Length != 11)
            {
                MessageBox.Show("请输入您的手机号!");
                return;
            }
            // This flag is set only after every check passes.
            isSubmitted = true;
            this.Close();
        }
    }
}
