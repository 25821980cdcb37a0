/*
 * Manages a strip of browser tabs held in the Tabs panel: it creates BrowserTabItem controls,
 * wires their events and re-raises them as its own index-based events. It also keeps each tab's
 * Index and width in step with the panel. Every insert or removal is followed by ResetIndex, which
 * renumbers the tabs by their order in the panel and then recomputes their shared width, so
 * indices given to RemoveTab, SetActiveTab and GetActiveTabTitle refer to the current order. Bulk
 * closes from a tab's menu go through CloseTabs, which removes tabs one at a time via RemoveTab.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Linq;

namespace TaxBrowser.Controls
{
    /// <summary>
    /// BrowserTab.xaml 的交互逻辑
    /// </summary>
    public partial class BrowserTab : UserControl
    {


        //Scroll 可用选项 
        public static readonly DependencyProperty ItemsProperty = DependencyProperty.Register("Items", typeof(List<Button>), typeof(BrowserTab), new PropertyMetadata(null));

        public BrowserTab()
        {
            InitializeComponent();

            // Resizing changes the room each tab gets, so tabs are renumbered and their widths
            // recomputed whenever the control's size changes.
            this.SizeChanged += new SizeChangedEventHandler((obj, e) => { ResetIndex(); });
        }

        public List<Button> Items
        {
            get
            {
                // The property is registered with a null default, and the as cast yields null for
                // any stored value that is not a List<Button>.
                return base.GetValue(ItemsProperty) as List<Button>;
            }
            set
            {
                base.SetValue(ItemsProperty, value);
            }

        }


        /// <summary>
        /// 计算宽度
        /// </summary>
        public void ResetIndex()
        {
            // Numbers are counted only over BrowserTabItem children in panel order, so other
            // children of Tabs do not take up an index.
            int index = 0;
            foreach (var item in Tabs.Children.OfType<BrowserTabItem>())
            {
                item.Index = index++;
            }
            ReComputerWidth();
        }


        /// <summary>
        /// 添加 标签页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void Add_Tab(object sender, RoutedEventArgs e)
        {
            // A button without a Tag opens a tab with the fixed login caption pointing at the
            // client's address plus /login; otherwise the Tag's text becomes the title and the tab
            // opens the base address.
            if ((sender as Button).Tag == null)
            {
                AddTab("/images/logos/favicon.ico", "返回登录").SetUrl(App.HttpClient.GetAddress() + "/login");
            }
            else
            {
                AddTab("/images/logos/favicon.ico", (sender as Button).Tag.ToString()).SetUrl(App.HttpClient.GetAddress());
            }
            
        }


        /// <summary>
        /// 添加 标签页
        /// </summary>
        /// <param name="icon"></param>
        /// <param name="title"></param>
        public BrowserTabItem AddTab(string icon,string title)
        {
            //创建Tag
            var bt =new BrowserTabItem (icon, title);

            //声明事件
            bt.OnActive += Bt_OnActive;
            bt.OnClose += Bt_OnClose;
            bt.OnAddCollect += Bt_OnAdd;
            bt.OnRef += Bt_OnRef;
            // These menu handlers receive the index of the tab they were raised on and close every
            // tab other than it, to its left or to its right.
            bt.OnCloseElse += index => CloseTabs(i => i != index);
            bt.OnCloseLeft += index => CloseTabs(i => i < index);
            bt.OnCloseRight += index => CloseTabs(i => i > index);

            //锁定事件
            int index = Tabs.Children.Count - 2;

            // OnAdd is raised before the insert, with the panel position Children.Count - 2 the
            // tab will take; that position keeps the panel's last two children after the new tab.
            this.OnAdd?.Invoke(index);


            //插入标签集合
            Tabs.Children.Insert(index, bt);
            ResetIndex();

            // Activation is announced only after ResetIndex, so listeners see the tabs already
            // renumbered.
            this.OnActive?.Invoke(index);


            return bt;
        }


        /// <summary>
        /// 插入标签页
        /// </summary>
        /// <param name="index"></param>
        /// <param name="icon"></param>
        /// <param name="title"></param>
        public BrowserTabItem insertTab(int index, string icon, string title)
        {
            //创建Tag
            var bt = new BrowserTabItem(icon, title);

            //声明事件
            bt.OnActive += Bt_OnActive;
            // Unlike AddTab, inserting at a caller-chosen panel position raises no OnAdd event,
            // only OnActive once the tab is in place.
            bt.OnClose += Bt_OnClose;
            bt.OnAddCollect += Bt_OnAdd;
            bt.OnRef += Bt_OnRef;
            bt.OnCloseElse += index => CloseTabs(i => i != index);
            bt.OnCloseLeft += index => CloseTabs(i => i < index);
            bt.OnCloseRight += index => CloseTabs(i => i > index);

    

            //插入标签集合
            Tabs.Children.Insert(index, bt);
            ResetIndex();

            //发生激活事件
            this.OnActive?.Invoke(index);

            return bt;
        }



        /// <summary>
        /// These forwarders pass a tab's own event on unchanged, carrying the index that tab
        /// reports.
        /// </summary>
        private void Bt_OnActive(int obj)
        {
            this.OnActive?.Invoke(obj);
        }

        private void Bt_OnAdd(int obj)
        {
            this.OnAddCollect?.Invoke(obj);
        }

        private void Bt_OnRef(int obj)
        {
            this.OnRef?.Invoke(obj);
        }

        /// <summary>
        /// 设置当前激活的标签页
        /// </summary>
        /// <param name="index"></param>
        public void SetActiveTab(int index)
        {
            int ind = 0;
            foreach (var item in Tabs.Children.OfType<BrowserTabItem>())
            {
                // Exactly one tab is marked active when index is in range; an out-of-range index
                // leaves every tab inactive.
                if (index == ind)
                {
                    item.setTagState = true;
                }
                else
                {
                    item.setTagState = false;
                }

                ind++;
            }
        }


        /// <summary>
        /// 获得标题
        /// </summary>
        /// <param name="index"></param>
        public string GetActiveTabTitle(int index)
        {
            // An index outside the tab list makes the List indexer throw
            // ArgumentOutOfRangeException.
            return Tabs.Children.OfType<BrowserTabItem>().ToList()[index].Title;

        }



        /// <summary>
        /// 删除一个tag
        /// </summary>
        /// <param name="obj"></param>
        public void RemoveTab(int obj)
        {
            var removeitem =Tabs.Children.OfType<BrowserTabItem>().ToList()[obj];

            Tabs.Children.Remove(removeitem);
            ResetIndex();

            // Removal through this method reports -1, whereas Bt_OnClose passes the index of the
            // closed tab.
            this.OnClose?.Invoke(-1);

        }

        /// <summary>
        /// 激活事件
        /// </summary>
        public event Action<int> OnActive;



        //委托事件
        public void Bt_OnClose(int obj)
        {
                 var removeitem = Tabs.Children.OfType<BrowserTabItem>().ToList()[obj];

            Tabs.Children.Remove(removeitem);
            ResetIndex();

            // Listeners get the index the tab had before removal, while the remaining tabs have
            // already been renumbered.
            this.OnClose?.Invoke(obj);




        }

        /// <summary>
        /// 关闭事件
        /// </summary>
        public event Action<int> OnClose;

        /// <summary>
        /// 添加事件
        /// </summary>
        public event Action<int> OnAdd;

        /// <summary>
        /// 刷新
        /// </summary>
        public event Action<int> OnRef;

        /// <summary>
        /// 添加收藏事件
        /// </summary>
        public event Action<int> OnAddCollect;

        private void Scroll_Down_Click(object sender, RoutedEventArgs e)
        {
            // The button only re-applies the width calculation.
            ReComputerWidth();
        }

        /// <summary>
        /// 重绘时自动滚动
        /// </summary>
        public void ReComputerWidth()
        {
            var items = Tabs.Children.OfType<BrowserTabItem>().ToList();
            // Nothing is sized before layout has given the control a width or when no tabs exist,
            // which also keeps the division below from dividing by zero.
            if (items.Count == 0 || ActualWidth <= 0)
                return;
            // Each tab takes at most 200 pixels and shrinks to share the strip beside its buttons.
            int width = (int)Math.Min(200, Math.Max(40, (ActualWidth - 80) / items.Count));
            // After 80 pixels are set aside the rest is shared within 40 to 200: at ActualWidth
            // 880, five tabs get 800/5 = 160, two tabs get 200 (capped from 400), and thirty get
            // 40 (raised from about 26), so many tabs can together be wider than the control.
            foreach (var item in items)
            {
                item.ItemWidth = width;
            }
        }

        /// <summary>
        /// Closes the tabs whose index close picks, from the right (the context menu's close
        /// others, left and right).
        /// </summary>
        private void CloseTabs(Func<int, bool> close)
        {
            var count = Tabs.Children.OfType<BrowserTabItem>().Count();
            // Walking from the highest index down means each removal only shifts tabs already
            // tested, so the lower indices still name the tabs the predicate meant; closing right
            // of tab 1 among four removes 3, then 2.
            for (int i = count - 1; i >= 0; i--)
            {
                if (close(i))
                {
                    RemoveTab(i);
                }
            }
            // Each RemoveTab already renumbers and raises OnClose(-1); this pass renumbers and
            // resizes once more, even when the predicate closed nothing.
            ResetIndex();
        }

    }
}
