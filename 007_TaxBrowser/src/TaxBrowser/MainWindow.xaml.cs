/*
 * Hosts one browser per tab, keyed by the tab in a dictionary and created only when the tab is
 * first shown. Tab events drive the rest: activation shows that tab's host and hides the others, a
 * refresh reloads its page, and a close disposes the hosts of tabs that have left the strip.
 * Chromium browsers are also listed in Global.ChromiumBrowsers so they can be closed all at once.
 * DoDownload works on its own, saving files and reporting progress through Downloads.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows;
using System.Windows.Forms.Integration;
using Chromium.WebBrowser;
using TaxBrowser.Controls;
using TaxBrowser.VModels;

namespace TaxBrowser
{
    /// <summary>
    /// The tab strip and, for each tab, its browser: Chromium when the edition uses it
    /// (Global.IsChrome), else the IE control.
    /// </summary>
    public partial class MainWindow : HandyControl.Controls.BlurWindow
    {
        /// <summary>
        /// A tab gets an entry only after ShowBrowser has run for it.
        /// </summary>
        private readonly Dictionary<BrowserTabItem, Tuple<WindowsFormsHost, TabBrowserIndexInfo>> browsers = new Dictionary<BrowserTabItem, Tuple<WindowsFormsHost, TabBrowserIndexInfo>>();

        public ObservableCollection<DownInfo> Downloads { get; } = new ObservableCollection<DownInfo>();

        public MainWindow()
        {
            InitializeComponent();
            // The handlers are attached before the first AddTab so that its activation reaches
            // ShowBrowser.
            BrowserTabs.OnActive += ShowBrowser;
            BrowserTabs.OnClose += CloseRemovedBrowsers;
            BrowserTabs.OnRef += Reload;
            Closed += (s, e) => Start.Exit();
            BrowserTabs.AddTab("/images/logos/favicon.ico", "首页").SetUrl(App.HttpClient.GetAddress());
        }

        /// <summary>
        /// Counts only BrowserTabItem children; an index past the end gives null.
        /// </summary>
        private BrowserTabItem Tab(int index) => BrowserTabs.Tabs.Children.OfType<BrowserTabItem>().ElementAtOrDefault(index);

        private Tuple<WindowsFormsHost, TabBrowserIndexInfo> BrowserOf(BrowserTabItem tab)
        {
            if (!browsers.TryGetValue(tab, out var browser))
            {
                var info = new TabBrowserIndexInfo { Scale = 1 };
                var host = new WindowsFormsHost();
                if (Global.IsChrome)
                {
                    var chrome = new ChromiumWebBrowser();
                    // Listed so that Browsers.TryCloseChromiumInstance can dispose it;
                    // CloseRemovedBrowsers removes it from the list again.
                    Global.ChromiumBrowsers.Add(chrome);
                    info.Browser = chrome.Browser;
                    host.Child = chrome;
                }
                else
                {
                    info.IEBrowser = new System.Windows.Forms.WebBrowser { ScriptErrorsSuppressed = true };
                    host.Child = info.IEBrowser;
                }
                // All hosts sit in BrowserHost, and visibility alone decides which one is seen.
                BrowserHost.Children.Add(host);
                browsers[tab] = browser = Tuple.Create(host, info);
            }
            return browser;
        }

        private void ShowBrowser(int index)
        {
            BrowserTabs.SetActiveTab(index);
            // SetUrl runs after AddTab has raised OnActive, so the page is opened once it has.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                var tab = Tab(index);
                // The tab may be gone by the time the queued work runs.
                if (tab == null)
                    return;
                var browser = BrowserOf(tab);
                foreach (var other in browsers.Values)
                    other.Item1.Visibility = other == browser ? Visibility.Visible : Visibility.Collapsed;
                // Stored again on each activation, since closing a tab moves the later ones down.
                browser.Item2.TabIndex = index;
                // URL is null only before the first navigation, so a tab loads its page once and
                // later activations keep whatever it shows.
                if (browser.Item2.URL == null && tab.Url != null)
                    Navigate(browser, tab.Url);
            }));
        }

        private void Navigate(Tuple<WindowsFormsHost, TabBrowserIndexInfo> browser, string url)
        {
            // Set first so that ShowBrowser does not navigate this browser again.
            browser.Item2.URL = url;
            if (browser.Item1.Child is ChromiumWebBrowser chrome)
                chrome.LoadUrl(url);
            else
                browser.Item2.IEBrowser.Navigate(url);
        }

        private void Reload(int index)
        {
            var tab = Tab(index);
            // A tab that was never shown has no browser yet, so a refresh on it does nothing.
            if (tab != null && browsers.TryGetValue(tab, out var browser))
            {
                if (browser.Item1.Child is ChromiumWebBrowser chrome)
                    chrome.Reload();
                else
                    browser.Item2.IEBrowser.Refresh();
            }
        }

        /// <summary>
        /// Disposes the browsers of tabs no longer in the strip. When the active tab was closed, the
        /// tab now at its place (the last when none is; the first after a close made in code, which
        /// passes -1) is activated as a click on it would be.
        /// </summary>
        private void CloseRemovedBrowsers(int index)
        {
            var open = BrowserTabs.Tabs.Children.OfType<BrowserTabItem>().ToList();
            // The keys are copied first because entries are removed inside the loop.
            foreach (var tab in browsers.Keys.Where(t => !open.Contains(t)).ToList())
            {
                var browser = browsers[tab];
                BrowserHost.Children.Remove(browser.Item1);
                if (browser.Item1.Child is ChromiumWebBrowser chrome)
                    Global.ChromiumBrowsers.Remove(chrome);
                browser.Item1.Child.Dispose();
                browser.Item1.Dispose();
                browsers.Remove(tab);
            }
            if (open.Count > 0 && !open.Any(t => t.setTagState))
                ShowBrowser(Math.Min(Math.Max(index, 0), open.Count - 1));
        }

        /// <summary>
        /// Downloads url into the user's Downloads folder, keeping its progress in Downloads.
        /// </summary>
        public void DoDownload(string url)
        {
            var name = Path.GetFileName(new Uri(url).LocalPath);
            var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Downloads");
            Directory.CreateDirectory(folder);
            var info = new DownInfo
            {
                UUID = Guid.NewGuid().ToString(),
                ID = url,
                Name = string.IsNullOrEmpty(name) ? "download" : name,
                Type = Path.GetExtension(name),
                Process = "0%",
            };
            info.Path = Path.Combine(folder, info.Name);
            Downloads.Add(info);
            var started = DateTime.Now;
            var client = new WebClient();
            client.DownloadProgressChanged += (s, e) =>
            {
                info.Process = e.ProgressPercentage + "%";
                info.Downed = e.BytesReceived.ToString();
                // WebClient reports -1 here when the server sends no length.
                info.Total = e.TotalBytesToReceive.ToString();
                // Average bytes per second since the start; the 0.001-second floor keeps the first
                // event from dividing by zero.
                info.Speed = e.BytesReceived / Math.Max(0.001, (DateTime.Now - started).TotalSeconds);
            };
            client.DownloadFileCompleted += (s, e) =>
            {
                // On failure the error text replaces the percentage, and the client is disposed in
                // both cases.
                info.Process = e.Error == null ? "100%" : e.Error.Message;
                client.Dispose();
            };
            client.DownloadFileAsync(new Uri(url), info.Path);
        }
    }
}
