// Stand-in for the HandyControl library, which no registry here serves: only the types and
// members the parts use, each doing its plain work with WPF's own controls.
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using HandyControl.Data;

[assembly: XmlnsDefinition("https://handyorg.github.io/handycontrol", "HandyControl.Controls")]

namespace HandyControl.Data
{
    public class FunctionEventArgs<T> : RoutedEventArgs
    {
        public FunctionEventArgs(T info)
        {
            Info = info;
        }

        public T Info { get; set; }
    }
}

namespace HandyControl.Controls
{
    /// <summary>A window (the real one draws its own frame).</summary>
    public class Window : System.Windows.Window
    {
    }

    /// <summary>A window (the real one blurs what lies behind it).</summary>
    public class BlurWindow : Window
    {
    }

    public class ComboBox : System.Windows.Controls.ComboBox
    {
    }

    /// <summary>A text box (the real one draws a placeholder from InfoElement).</summary>
    public class TextBox : System.Windows.Controls.TextBox
    {
    }

    /// <summary>Attached settings of HandyControl's inputs.</summary>
    public static class InfoElement
    {
        public static readonly DependencyProperty PlaceholderProperty = DependencyProperty.RegisterAttached(
            "Placeholder", typeof(string), typeof(InfoElement), new PropertyMetadata(null));

        public static void SetPlaceholder(DependencyObject element, string value) => element.SetValue(PlaceholderProperty, value);

        public static string GetPlaceholder(DependencyObject element) => (string)element.GetValue(PlaceholderProperty);
    }

    /// <summary>A text box that starts a search with its text when Enter is pressed.</summary>
    public class SearchBar : System.Windows.Controls.TextBox
    {
        public event EventHandler<FunctionEventArgs<string>> SearchStarted;

        protected override void OnKeyDown(System.Windows.Input.KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Key == System.Windows.Input.Key.Enter)
                SearchStarted?.Invoke(this, new FunctionEventArgs<string>(Text));
        }
    }

    /// <summary>Short notices; the real one slides them in at the screen's edge.</summary>
    public static class Growl
    {
        public static void Error(string message, string token = "")
        {
            System.Windows.MessageBox.Show(message, token, MessageBoxButton.OK, MessageBoxImage.Error);
        }
    }

    /// <summary>A busy sign: a progress bar that runs without end.</summary>
    public class LoadingCircle : ProgressBar
    {
        public LoadingCircle()
        {
            IsIndeterminate = true;
        }
    }

    /// <summary>WPF's message box under HandyControl's name.</summary>
    public class MessageBox
    {
        public static MessageBoxResult Show(string messageBoxText, string caption = "", MessageBoxButton button = MessageBoxButton.OK, MessageBoxImage icon = MessageBoxImage.None)
        {
            return System.Windows.MessageBox.Show(messageBoxText, caption, button, icon);
        }
    }

    /// <summary>A panel that lays every child over the whole of its area.</summary>
    public class SimplePanel : Panel
    {
        protected override Size MeasureOverride(Size constraint)
        {
            var size = new Size();
            foreach (UIElement child in InternalChildren)
            {
                child.Measure(constraint);
                size.Width = Math.Max(size.Width, child.DesiredSize.Width);
                size.Height = Math.Max(size.Height, child.DesiredSize.Height);
            }
            return size;
        }

        protected override Size ArrangeOverride(Size arrangeSize)
        {
            foreach (UIElement child in InternalChildren)
                child.Arrange(new Rect(arrangeSize));
            return arrangeSize;
        }
    }

    /// <summary>Shows content in a small topmost window at the bottom right of the screen.</summary>
    public class Sprite : Window
    {
        public static Sprite Show(object content)
        {
            var sprite = new Sprite
            {
                Content = content,
                WindowStyle = WindowStyle.None,
                ResizeMode = ResizeMode.NoResize,
                ShowInTaskbar = false,
                Topmost = true,
                SizeToContent = SizeToContent.WidthAndHeight,
            };
            // The content is handed back when the window closes, so it can be shown again.
            sprite.Closed += (s, e) => sprite.Content = null;
            sprite.Loaded += (s, e) =>
            {
                sprite.Left = SystemParameters.WorkArea.Right - sprite.ActualWidth;
                sprite.Top = SystemParameters.WorkArea.Bottom - sprite.ActualHeight;
            };
            sprite.Show();
            return sprite;
        }
    }

    /// <summary>A text box that keeps a date and time and shows it in DateTimeFormat.</summary>
    public class DateTimePicker : TextBox
    {
        private DateTime? selectedDateTime;
        private bool settingText;

        public string DateTimeFormat { get; set; } = "yyyy-MM-dd HH:mm:ss";

        public event EventHandler<FunctionEventArgs<DateTime?>> SelectedDateTimeChanged;

        public DateTime? SelectedDateTime
        {
            get { return selectedDateTime; }
            set
            {
                if (selectedDateTime == value)
                    return;
                selectedDateTime = value;
                settingText = true;
                Text = value.HasValue ? value.Value.ToString(DateTimeFormat, CultureInfo.InvariantCulture) : "";
                settingText = false;
                SelectedDateTimeChanged?.Invoke(this, new FunctionEventArgs<DateTime?>(value));
            }
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            DateTime typed;
            // Only a whole value in the format is taken; the text stays as typed until then.
            if (!settingText && DateTime.TryParseExact(Text, DateTimeFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out typed))
                SelectedDateTime = typed;
        }
    }
}
