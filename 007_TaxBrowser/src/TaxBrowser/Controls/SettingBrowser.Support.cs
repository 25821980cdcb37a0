using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media;
using Tools;

namespace TaxBrowser.Controls
{
    /// <summary>
    /// The marks put before the settings page's messages.
    /// </summary>
    public enum PrivaRa
    {
        [Description("✔ ")]
        Successful,
        [Description("ⓘ ")]
        Information,
    }

    public static class EnumExtensions
    {
        public static string GetDescription(this Enum value)
        {
            var field = value.GetType().GetField(value.ToString());
            var attribute = (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
            return attribute == null ? value.ToString() : attribute.Description;
        }
    }
}

namespace Tools
{
    /// <summary>
    /// The browser's setup (data\setup.ini): 1 or 0 for the side bar, and the addresses of the
    /// e-tax site and of the tax consultant.
    /// </summary>
    public class ConfigModel
    {
        public string SideBar { get; set; }
        public string Etax { get; set; }
        public string TaxConsultant { get; set; }
    }

    public static class Utility
    {
        public static string AppSetupConfigPath => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "setup.ini");

        /// <summary>
        /// A new type whose string properties take the key=value lines of the ini file of the same
        /// name; a missing file leaves them empty.
        /// </summary>
        public static object ReadIni(string path, Type type)
        {
            var model = Activator.CreateInstance(type);
            if (!File.Exists(path))
                return model;
            foreach (var line in File.ReadAllLines(path).Where(l => l.Contains("=")))
            {
                var property = type.GetProperty(line.Substring(0, line.IndexOf('=')).Trim());
                if (property != null && property.PropertyType == typeof(string))
                    property.SetValue(model, line.Substring(line.IndexOf('=') + 1).Trim());
            }
            return model;
        }
    }

    public static class Foreground_Tools
    {
        /// <summary>
        /// The tool bar's colour: a grey of the given level at the given opacity.
        /// </summary>
        public static Brush GetToolBarColor(int alpha, int grey)
        {
            return new SolidColorBrush(Color.FromArgb((byte)alpha, (byte)grey, (byte)grey, (byte)grey));
        }
    }
}

namespace TaxBrowser.Forms.FormContent
{
    /// <summary>
    /// 侧边栏设置
    /// </summary>
    public class SetSideBar : StackPanel
    {
        public SetSideBar(ConfigModel config)
        {
            Children.Add(new CheckBox { Content = "显示侧边栏", IsChecked = config.SideBar == "1", Margin = new System.Windows.Thickness(10) });
        }
    }

    /// <summary>
    /// 电子税务局地址
    /// </summary>
    public class SetEtax : StackPanel
    {
        public SetEtax(ConfigModel config)
        {
            Children.Add(new TextBlock { Text = "电子税务局", Margin = new System.Windows.Thickness(10, 10, 10, 0) });
            Children.Add(new TextBox { Text = config.Etax ?? "", Margin = new System.Windows.Thickness(10) });
        }
    }

    /// <summary>
    /// 税务顾问地址
    /// </summary>
    public class SetTaxConsultant : StackPanel
    {
        public SetTaxConsultant(ConfigModel config)
        {
            Children.Add(new TextBlock { Text = "税务顾问", Margin = new System.Windows.Thickness(10, 10, 10, 0) });
            Children.Add(new TextBox { Text = config.TaxConsultant ?? "", Margin = new System.Windows.Thickness(10) });
        }
    }
}
