/*
 * A custom message box window: the constructors fill in the title, the icon and the message text,
 * and choose which buttons are visible. Each button handler stores the matching MessageBoxResult
 * in Result and then closes the window, so a caller reads Result once the window has closed. Icons
 * come from bitmap resources, which IconToImageSource turns into WPF image sources through a GDI
 * bitmap handle.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace TaxBrowser
{
  /// <summary>
  /// MyMessageBox.xaml 的交互逻辑
  /// </summary>
  public partial class MyMessageBox : HandyControl.Controls.BlurWindow
  {
    /// <summary>
    /// 结构方法
    /// </summary>
    public MyMessageBox()
    {
      InitializeComponent();
    }

    /// <summary>
    /// 用户做出的选择
    /// </summary>
    public MessageBoxResult Result { get; set; }

    /// <summary>
    /// 构造方法
    /// </summary>
    /// <param name="message">提示信息</param>
    internal MyMessageBox(string message) : this()
    {
      // Constructors that take no image argument fall back to the Info resource icon.
      Image_MessageBox.Source = MyMessageBox.IconToImageSource(TaxBrowser.Properties.Resources.Info);
      // The message is appended to the text block's inlines as a text run.
      TextBlock_Message.Inlines.Add(message);
    }

    /// <summary>
    /// 构造方法
    /// </summary>
    /// <param name="message">提示信息</param>
    /// <param name="caption">标题</param>
    internal MyMessageBox(string message, string caption) : this()
    {
      TextBlock_Title.Text = caption;
      Image_MessageBox.Source = MyMessageBox.IconToImageSource(TaxBrowser.Properties.Resources.Info);
      TextBlock_Message.Inlines.Add(message);
    }

    /// <summary>
    /// 构造方法
    /// </summary>
    /// <param name="message">提示信息</param>
    /// <param name="caption">标题</param>
    /// <param name="button">按钮</param>
    internal MyMessageBox(string message, string caption, MessageBoxButton button) : this()
    {
      TextBlock_Title.Text = caption;
      // If the button set is unsupported, SetButtons throws, so the constructor fails before the
      // icon and the message are set.
      SetButtons(button);
      Image_MessageBox.Source = MyMessageBox.IconToImageSource(TaxBrowser.Properties.Resources.Info);
      TextBlock_Message.Inlines.Add(message);
    }

    /// <summary>
    /// 构造方法
    /// </summary>
    /// <param name="message">提示信息</param>
    /// <param name="caption">标题</param>
    /// <param name="image">图片</param>
    internal MyMessageBox(string message, string caption, MessageBoxImage image) : this()
    {
      TextBlock_Title.Text = caption;
      SetImage(image);
      TextBlock_Message.Inlines.Add(message);
    }

    /// <summary>
    /// 构造方法
    /// </summary>
    /// <param name="message">提示信息</param>
    /// <param name="caption">标题</param>
    /// <param name="button">按钮</param>
    /// <param name="image">图片</param>
    internal MyMessageBox(string message, string caption, MessageBoxButton button, MessageBoxImage image) : this()
    {
      TextBlock_Title.Text = caption;
      SetButtons(button);
      // Buttons are set before the image, so an unsupported image throws only after the button
      // layout is already applied.
      SetImage(image);
      TextBlock_Message.Inlines.Add(message);
    }

    /// <summary>
    /// 按钮类型
    /// </summary>
    /// <param name="button">按钮类型</param>
    private void SetButtons(MessageBoxButton button)
    {
      // All four buttons are collapsed first, so only the buttons that the chosen case turns back
      // on are shown.
      Button_Cancel.Visibility = Visibility.Collapsed;
      Button_No.Visibility = Visibility.Collapsed;
      Button_Yes.Visibility = Visibility.Collapsed;
      Button_OK.Visibility = Visibility.Collapsed;
      if (button.Equals(MessageBoxButton.OK))
      {
        Button_OK.Focus();
        Button_OK.Visibility = Visibility.Visible;
        return;
      }
      if (button.Equals(MessageBoxButton.OKCancel))
      {
        Button_OK.Focus();
        Button_Cancel.Visibility = Visibility.Visible;
        Button_OK.Visibility = Visibility.Visible;
        return;
      }
      // After OK, OKCancel and YesNo, the only MessageBoxButton value left is YesNoCancel, and it
      // ends in this exception.
      if (!button.Equals(MessageBoxButton.YesNo))
      {
        Button_Cancel.Focus();
        throw new Exception("不支持的格式");
      }
      // For YesNo, keyboard focus starts on No.
      Button_No.Focus();
      Button_No.Visibility = Visibility.Visible;
      Button_Yes.Visibility = Visibility.Visible;
    }

    /// <summary>
    /// 图片
    /// </summary>
    /// <param name="image">图片</param>
    private void SetImage(MessageBoxImage image)
    {
      // MessageBoxImage has alias values: Information equals Asterisk, Error and Stop equal Hand,
      // and Warning equals Exclamation. Each alias therefore lands in the same case as its base
      // value.
      switch (image)
      {
        case MessageBoxImage.Asterisk:
          {
            Image_MessageBox.Source = MyMessageBox.IconToImageSource(TaxBrowser.Properties.Resources.Info);
            break;
          }
        case MessageBoxImage.Hand:
          {
            Image_MessageBox.Source = MyMessageBox.IconToImageSource(TaxBrowser.Properties.Resources.Error);
            break;
          }
        case MessageBoxImage.Exclamation:
          {
            Image_MessageBox.Source = MyMessageBox.IconToImageSource(TaxBrowser.Properties.Resources.Warning);
            return;
          }
        // None and Question reach this branch and throw.
        default:
          {
            throw new Exception("不支持的格式");
          }
      }
    }

    /// <summary>
    /// 转换图片
    /// </summary>
    /// <param name="image"></param>
    /// <returns></returns>
    internal static System.Windows.Media.ImageSource IconToImageSource(object image)
    {
      // The argument must really be a System.Drawing.Bitmap, or the cast throws
      // InvalidCastException. GetHbitmap creates a GDI bitmap handle from it.
      IntPtr hBitmap = ((System.Drawing.Bitmap)image).GetHbitmap();
      // An empty Int32Rect takes the whole bitmap, and IntPtr.Zero means no palette is passed.
      return System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
    }

    /// <summary>
    /// 确定
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void OkButton_Click(object sender, RoutedEventArgs e)
    {
      // Result is set before Close, so its value is already in place when the caller resumes after
      // the window closes.
      Result = MessageBoxResult.OK;
      base.Close();
    }

    /// <summary>
    /// 关闭
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void CloseButton_Click(object sender, RoutedEventArgs e)
    {
      // Closing through the title button reports Cancel, the same result as the Cancel button. If
      // the window is closed any other way, Result keeps its default value, None.
      Result = MessageBoxResult.Cancel;
      base.Close();
    }

    /// <summary>
    /// 取消
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void CancelButton_Click(object sender, RoutedEventArgs e)
    {
      Result = MessageBoxResult.Cancel;
      base.Close();
    }

    /// <summary>
    /// 否
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void NoButton_Click(object sender, RoutedEventArgs e)
    {
      Result = MessageBoxResult.No;
      base.Close();
    }

    /// <summary>
    /// 是
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void YesButton_Click(object sender, RoutedEventArgs e)
    {
      Result = MessageBoxResult.Yes;
      base.Close();
    }
  }
}
