/*
 * A browser-style tab header control whose look is driven by dependency properties that its XAML
 * can bind to. The control holds no tab list of its own: clicks, the close buttons and the
 * context-menu items only raise events carrying the tab's Index. The subscriber then decides what
 * to activate, close or refresh. Making a tab active or inactive goes through setTagState, which
 * flips IsBlur and swaps the Bk and Fk brushes together.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace TaxBrowser.Controls
{
    /// <summary>
    /// BrowserTabItem.xaml 的交互逻辑
    /// </summary>
    public partial class BrowserTabItem : UserControl
    {
        
        /// <summary>
        /// Raised by both close buttons, each passing the current Index.
        /// </summary>
        public event Action<int> OnClose; 


        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register(
            "Title", typeof(string), typeof(BrowserTabItem), new PropertyMetadata(default(string)));

        public string Title
        {
            get => (string) GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        /// <summary>
        /// A plain property that the control never changes itself, so every event reports whatever
        /// value was last assigned here.
        /// </summary>
        public int Index { get; set; }

        
        public static readonly DependencyProperty IconProperty = DependencyProperty.Register(
            "Icon", typeof(string), typeof(BrowserTabItem), new PropertyMetadata(default(string)));

        public string Icon
        {
            get => (string) GetValue(IconProperty);
            set => SetValue(IconProperty, value);
        }
        
 
       
        /// <summary>
        /// Typed as Visibility, not bool, and its default(Visibility) default is Visible.
        /// </summary>
        public static readonly DependencyProperty IsLoadProperty = DependencyProperty.Register(
            "IsLoad", typeof(Visibility), typeof(BrowserTabItem), new PropertyMetadata(default(Visibility)));

        public Visibility IsLoad 
        {
            get => (Visibility) GetValue(IsLoadProperty);
            set => SetValue(IsLoadProperty, value);
        }

        public static readonly DependencyProperty ItemWidthProperty = DependencyProperty.Register(
            "ItemWidth", typeof(int), typeof(BrowserTabItem), new PropertyMetadata(200));

        public int ItemWidth
        {
            get => (int) GetValue(ItemWidthProperty);
            set => SetValue(ItemWidthProperty, value);
        }

        
      
        /// <summary>
        /// Defaults to true, so a newly created tab starts in the inactive look.
        /// </summary>
        public static readonly DependencyProperty IsBlurProperty = DependencyProperty.Register(
            "IsBlur", typeof(bool), typeof(BrowserTabItem), new PropertyMetadata(true));

        public bool IsBlur
        {
            get => (bool) GetValue(IsBlurProperty);
            set => SetValue(IsBlurProperty, value);
        }

        /// <summary>
        /// Default brush is white at alpha 100 of 255, a translucent white that matches the
        /// inactive brush set in setTagState.
        /// </summary>
        public static readonly DependencyProperty BkProperty = DependencyProperty.Register(
            "Bk", typeof(SolidColorBrush), typeof(BrowserTabItem), new PropertyMetadata(new SolidColorBrush(Color.FromArgb(100,255, 255, 255))));

        /// <summary>
        /// Hides the inherited Background and stores to Bk instead; code that sets Background
        /// through a Control or UserControl reference reaches the inherited property, not this one.
        /// </summary>
        public new SolidColorBrush Background
        {
            get => (SolidColorBrush) GetValue(BkProperty);
            set => SetValue(BkProperty, value);
        }
        

        
        public static readonly DependencyProperty FkProperty = DependencyProperty.Register(
            "Fk", typeof(SolidColorBrush), typeof(BrowserTabItem), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(0xff,0xff,0xff))));

        /// <summary>
        /// Hides the inherited Foreground the same way, backed by Fk.
        /// </summary>
        public new SolidColorBrush Foreground
        {
            get => (SolidColorBrush) GetValue(FkProperty);
            set => SetValue(FkProperty, value);
        }

        
        public event Action<int> OnActive; 

        private bool _mIsCheckClick;

        public BrowserTabItem()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Chains to the parameterless constructor so InitializeComponent runs before Icon and
        /// Title are set.
        /// </summary>
        public BrowserTabItem(string icon, string title) : this()
        {
            Icon = icon;
            Title = title;
        }

        /// <summary>
        /// The address the tab's browser opens.
        /// </summary>
        public string Url { get; private set; }

        /// <summary>
        /// Url is a plain property, so bindings are not notified when it changes.
        /// </summary>
        public void SetUrl(string url)
        {
            Url = url;
        }

        /// <summary>
        /// Whether this is the active tab, drawn light on dark.
        /// </summary>
        public bool setTagState
        {
            // Active is the inverse of IsBlur, so the two always agree.
            get { return !IsBlur; }
            set
            {
                IsBlur = !value;
                // Each call creates new brushes rather than reusing shared ones.
                Background = value ? new SolidColorBrush(Colors.White) : new SolidColorBrush(Color.FromArgb(100, 255, 255, 255));
                Foreground = value ? new SolidColorBrush(Colors.Black) : new SolidColorBrush(Colors.White);
            }
        }

        /// <summary>
        /// A click on the tab makes it the active one.
        /// </summary>
        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            // Fires after the base handling, on button release rather than press.
            OnActive?.Invoke(Index);
        }

        private void CloseBtn_OnClick(object sender, RoutedEventArgs e)
        {
            OnClose?.Invoke(Index);
        }


        private void CloseBtn_OnPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Marks the press handled during the tunnelling phase, so later handlers on the route
            // see it as already handled.
            e.Handled = true;
        }

        private void dels_OnClick(object sender, RoutedEventArgs e)
        {
            
                            OnClose?.Invoke(Index);
                   
        
        }

        private void dels_OnPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Same handling as the other close button's preview press.
            e.Handled = true;
        }
        
        #region 右键菜单控制
        
        public event Action<int> OnCloseElse;//删除其他
        public event Action<int> OnCloseLeft;//删除左边
        public event Action<int> OnCloseRight;//删除右边
        public event Action<int> OnRef;//刷新
        public event Action<int> OnAddCollect;//加入收藏
        

        /// <summary>
        /// Each context-menu handler only reports Index; which tabs count as other, left or right
        /// is decided by the subscriber.
        /// </summary>
        private void MenuItem_OnClick(object sender, RoutedEventArgs e)
        {
            OnCloseElse?.Invoke(Index);
        }

        private void MenuItem_OnClick1(object sender, RoutedEventArgs e)
        {
            OnCloseLeft?.Invoke(Index);
        }

        private void MenuItem_OnClick2(object sender, RoutedEventArgs e)
        {
            OnCloseRight?.Invoke(Index);
        }

        private void MenuItem_OnClick3(object sender, RoutedEventArgs e)
        {
            OnRef?.Invoke(Index);
        }

        private void MenuItem_OnClick4(object sender, RoutedEventArgs e)
        {
            OnAddCollect?.Invoke(Index);
        }

        #endregion

      
    }
}
