/*
 * Holds the plain data shapes behind the settings list. Each category pairs a display name and a
 * 1-based index with its panel entries, and each panel entry carries a title, a visibility and a
 * list of strings. The search matches keywords against the panel titles.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;

namespace TaxBrowser.Controls
{
    public partial class SettingBrowser : UserControl
    {
        public class SettingItemDataModel : INotifyPropertyChanged
        {
            public int Index { get; set; }
            public string Name { get; set; }
            public List<PanelDataModel> DataList { get; set; }

            public event PropertyChangedEventHandler PropertyChanged;
        }
        public class PanelDataModel : INotifyPropertyChanged
        {
            public string Name { get; set; }
            public Visibility IsVisible { get; set; }
            public List<string> ItemsDataList { get; set; }

            public event PropertyChangedEventHandler PropertyChanged;
        }
    }
}
