using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace TaxBrowser
{
  /// <summary>
  /// Win_Export.xaml 的交互逻辑
  /// </summary>
  public partial class Win_Export : HandyControl.Controls.BlurWindow
  {
    /// <summary>
    /// 结构方法
    /// </summary>
    public Win_Export()
    {
      InitializeComponent();
    }

    /// <summary>
    /// 关闭
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void CloseButton_Click(object sender, RoutedEventArgs e)
    {
      // Closing only hides this window. The export work itself is not stopped here.
      base.Close();
    }

    /// <summary>
    /// 拖动
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void TitleBar_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
      // DragMove throws InvalidOperationException unless the left button is down. The title-bar
      // handler is only wired to MouseLeftButtonDown, so that holds.
      DragMove();
    }
  }
}
