/*
 * Shows a message dialog on a HandyControl BlurWindow with a caption, a message, up to four
 * buttons and an optional icon. Each constructor that takes arguments fills the caption and
 * message text. DisplayButtons then picks which buttons are visible, and DisplayImage loads an
 * icon from the application's pack resources when an image argument is passed. Every result button
 * handler records a MessageBoxResult in Result and then closes the window, so a caller reads
 * Result after the window has closed.
 */
using HandyControl.Controls;
using System.Windows;

namespace TomatoClock
{
    /// <summary>
    /// MyMessageBox.xaml 的交互逻辑
    /// </summary>
    public partial class MyMessageBox : BlurWindow
    {
        /// <summary>
        /// Leaves the buttons and image as the XAML declares them; the text properties below can be
        /// set afterwards.
        /// </summary>
        public MyMessageBox()
        {
            InitializeComponent();
        }
        /// <summary>
        /// These text properties read and write the named XAML controls directly, so they work only
        /// after InitializeComponent has run.
        /// </summary>
        internal string Caption
        {     
            get { return TextBlock_Title.Text; }
            set { TextBlock_Title.Text = value; }
        }
        internal string Message
        {
            get { return TextBlock_Message.Text; }
            set { TextBlock_Message.Text = value; }
        }
        internal string OkButtonText
        {
            // The getter calls ToString on Content, so it throws if Content has been set to null.
            get { return Button_OK.Content.ToString(); }
            set { Button_OK.Content = value; }
        }
        internal string CancelButtonText
        {
            get { return Button_Cancel.Content.ToString(); }
            set { Button_Cancel.Content = value; }
        }
        internal string YesButtonText
        {
            get { return Button_Yes.Content.ToString(); }
            set { Button_Yes.Content = value; }

        }
        internal string NoButtonText
        {
            get { return Button_No.Content.ToString(); }
            set { Button_No.Content = value; }
        }
        /// <summary>
        /// Stays at its default, MessageBoxResult.None, until a result button sets it; Close_Click
        /// leaves it unchanged.
        /// </summary>
        public MessageBoxResult Result { get; set; }
        internal MyMessageBox(string message)
        {
            InitializeComponent();
            Message = message;           
            DisplayButtons(MessageBoxButton.OK);
        }
        internal MyMessageBox(string message, string caption)
        {
            InitializeComponent();
            Message = message;
            Caption = caption;
            DisplayButtons(MessageBoxButton.OK);
        }
        internal MyMessageBox(string message, string caption, MessageBoxButton button)
        {
            InitializeComponent();
            Message = message;
            Caption = caption;
            DisplayButtons(button);
        }
        internal MyMessageBox(string message, string caption, MessageBoxImage image)
        {
            InitializeComponent();
            Message = message;
            Caption = caption;
            DisplayImage(image);
            DisplayButtons(MessageBoxButton.OK);
        }
        /// <summary>
        /// DisplayButtons and DisplayImage touch separate controls, so the call order here and in
        /// the image-only constructor does not change the outcome.
        /// </summary>
        internal MyMessageBox(string message, string caption, MessageBoxButton button, MessageBoxImage image)
        {
            InitializeComponent();
            Message = message;
            Caption = caption;
            DisplayButtons(button);
            DisplayImage(image);
        }
        private void DisplayButtons(MessageBoxButton button)
        {
            // Each case makes its buttons visible, collapses the rest and focuses the first one
            // listed. For example, YesNo shows Yes and No with Yes focused, and clicking No sets
            // Result to No. OK and any value not listed fall to the default, which shows only OK.
            switch (button)
            {
                case MessageBoxButton.OKCancel:
                    Button_OK.Visibility = Visibility.Visible;
                    Button_OK.Focus();
                    Button_Cancel.Visibility = Visibility.Visible;
                    Button_Yes.Visibility = Visibility.Collapsed;
                    Button_No.Visibility = Visibility.Collapsed;
                    break;
                case MessageBoxButton.YesNo:
                    Button_Yes.Visibility = Visibility.Visible;
                    Button_Yes.Focus();
                    Button_No.Visibility = Visibility.Visible;
                    Button_OK.Visibility = Visibility.Collapsed;
                    Button_Cancel.Visibility = Visibility.Collapsed;
                    break;
                case MessageBoxButton.YesNoCancel:
                    Button_Yes.Visibility = Visibility.Visible;
                    Button_Yes.Focus();
                    Button_No.Visibility = Visibility.Visible;
                    Button_Cancel.Visibility = Visibility.Visible;
                    Button_OK.Visibility = Visibility.Collapsed;
                    break;
                default:
                    Button_OK.Visibility = Visibility.Visible;
                    Button_OK.Focus();
                    Button_Yes.Visibility = Visibility.Collapsed;
                    Button_No.Visibility = Visibility.Collapsed;
                    Button_Cancel.Visibility = Visibility.Collapsed;
                    break;
            }
        }
        private void DisplayImage(MessageBoxImage image)
        {
            // MessageBoxImage names share values: Error and Stop equal Hand, Warning equals
            // Exclamation, and Information equals Asterisk. These cases therefore cover all of
            // them, and None also falls to the default and still shows the information icon.
            switch (image)
            {
                case MessageBoxImage.Exclamation:
                    // The images under Images/ must be built as resources of the program that
                    // shows the box (TomatoClock, ReportHistoryQuery, PersonalIncomeTaxDataBackup).
                    Image_MessageBox.Source = new System.Windows.Media.Imaging.BitmapImage(new System.Uri("pack://application:,,,/Images/exclamation.png"));
                    break;
                case MessageBoxImage.Hand:
                    Image_MessageBox.Source = new System.Windows.Media.Imaging.BitmapImage(new System.Uri("pack://application:,,,/Images/error.png"));
                    break;
                case MessageBoxImage.Asterisk:
                    Image_MessageBox.Source = new System.Windows.Media.Imaging.BitmapImage(new System.Uri("pack://application:,,,/Images/information.png"));
                    break;
                case MessageBoxImage.Question:
                    Image_MessageBox.Source = new System.Windows.Media.Imaging.BitmapImage(new System.Uri("pack://application:,,,/Images/question.png"));
                    break;
                default:
                    Image_MessageBox.Source = new System.Windows.Media.Imaging.BitmapImage(new System.Uri("pack://application:,,,/Images/information.png"));
                    break;
            }
            // Constructors without an image argument never call this method, so the image keeps
            // the visibility the XAML gives it.
            Image_MessageBox.Visibility = Visibility.Visible;
        }
        internal static System.Windows.Media.ImageSource ToImageSource(System.Drawing.Icon icon)
        {
            // Builds a WPF bitmap from the GDI icon handle; Int32Rect.Empty takes the whole icon
            // and FromEmptyOptions keeps its native size.
            System.Windows.Media.ImageSource imageSource =
              System.Windows.Interop.Imaging.CreateBitmapSourceFromHIcon(icon.Handle, System.Windows.Int32Rect.Empty,
              System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
            return imageSource;
        }

       
        private void Button_OK_Click(object sender, RoutedEventArgs e)
        {
            Result = MessageBoxResult.OK;
            // Result is set before Close so that Closing and Closed handlers, and the caller,
            // already see the chosen value.
            base.Close();
        }
        private void Button_Cancel_Click(object sender, RoutedEventArgs e)
        {
            Result = MessageBoxResult.Cancel;
            base.Close();
        }
        private void Button_Yes_Click(object sender, RoutedEventArgs e)
        {
            Result = MessageBoxResult.Yes;
            base.Close();
        }
        private void Button_No_Click(object sender, RoutedEventArgs e)
        {
            Result = MessageBoxResult.No;
            base.Close();
        }

        /// <summary>
        /// Closes without touching Result, so a dialog dismissed this way reports None unless
        /// Result was set earlier.
        /// </summary>
        private void Close_Click(object sender, RoutedEventArgs e)
        {
            base.Close();
        }
    }
}
