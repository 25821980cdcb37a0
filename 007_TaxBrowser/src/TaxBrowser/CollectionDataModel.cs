/*
 * Holds one bindable entry for a collection view: index values, a name, link text, an image and
 * child entries. Only Name, IsReadOnly, IsEdit and LinkStr raise PropertyChanged when set. The
 * rest are plain auto-properties, so a bound view does not see later changes to them. DataList
 * holds entries of this same type, so entries can nest into a tree.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media.Imaging;

namespace TaxBrowser
{
    public class CollectionDataModel : INotifyPropertyChanged
    {        
        private string name;
        private Visibility isReadOnly;
        private Visibility isEdit;
        private string linkStr;

        public event PropertyChangedEventHandler PropertyChanged;

        public int Index
        { get; set; }
        public int DisplayIndex
        { get; set; }
        public int FolderIndex
        { get; set; }
        public string Name
        {
            get { return name; }
            set
            {
                name = value;
                // The null check skips notification when no handler is attached, for example
                // before the entry is bound to any view.
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("Name"));
            }
        }
        public bool IsLink
        { get; set; }
        public Visibility IsVisible
        { get; set; }
        /// <summary>
        /// IsReadOnly and IsEdit are Visibility values rather than bools, so they can bind directly
        /// to an element's Visibility; nothing here keeps the two opposite.
        /// </summary>
        public Visibility IsReadOnly
        {
            get { return isReadOnly; }
            set
            {
                isReadOnly = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("IsReadOnly"));
            }
        }
        public Visibility IsEdit
        {
            get { return isEdit; }
            set
            {
                isEdit = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("IsEdit"));
            }
        }
        public bool BtnIsVisible
        { get; set; }
        public int TextWidth
        { get; set; }
        public string ImgPath
        { get; set; }
        public BitmapImage ImgObj
        { get; set; }
        public string LinkStr
        {
            get { return linkStr; }
            set
            {
                linkStr = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("LinkStr"));
            }
        }
        /// <summary>
        /// Stays null until assigned, so it must be set before children are added.
        /// </summary>
        public List<CollectionDataModel> DataList
        { get; set; }
    }
}
