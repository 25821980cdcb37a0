// Stand-in for ChromiumFX's ChromiumWebBrowser control (the engine is not to be had): it holds the
// text of its page, finds in it, and hands its events to the handlers its BrowserClient gives.
using System;
using System.Windows.Forms;

namespace Chromium.WebBrowser
{
    public class ChromiumWebBrowser : Control
    {
        private readonly BrowserClient client;
        private FindToolbar findToolbar;
        private string findText;
        private bool findMatchCase;
        private int activeMatch;
        private int findIdentifier;

        public ChromiumWebBrowser()
        {
            client = new BrowserClient(this);
            Browser = new CfxBrowser();
            client.AskLifeSpanHandler()?.RaiseAfterCreated(Browser);
            FindHandler = client.AskFindHandler();
            FocusHandler = client.AskFocusHandler();
        }

        public CfxBrowser Browser { get; internal set; }

        public CfxClient Client => client;

        public CfxFindHandler FindHandler { get; }

        public CfxFocusHandler FocusHandler { get; }

        public FindToolbar FindToolbar
        {
            get
            {
                if (findToolbar == null)
                    Controls.Add(findToolbar = new FindToolbar(this));
                return findToolbar;
            }
        }

        /// <summary>Opens url; with no engine here the page shows no text.</summary>
        public void LoadUrl(string url) => LoadString("", url);

        /// <summary>Shows text as the page at url.</summary>
        public void LoadString(string text, string url = "about:blank")
        {
            Browser.Text = text ?? "";
            Browser.Url = url;
            StopFinding(true);
        }

        /// <summary>
        /// Finds text in the page: a search for the same text moves to the next (forward) or the
        /// previous match; the result goes to the find handler, as ordinal/count.
        /// </summary>
        public void Find(string searchText, bool forward, bool matchCase)
        {
            int count = 0;
            if (!string.IsNullOrEmpty(searchText))
            {
                var comparison = matchCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
                for (int at = Browser.Text.IndexOf(searchText, comparison); at >= 0; at = Browser.Text.IndexOf(searchText, at + searchText.Length, comparison))
                    count++;
            }
            if (searchText != findText || matchCase != findMatchCase)
            {
                findText = searchText;
                findMatchCase = matchCase;
                findIdentifier++;
                activeMatch = 0;
            }
            if (count == 0)
                activeMatch = 0;
            else if (forward)
                activeMatch = activeMatch % count + 1;
            else
                activeMatch = activeMatch <= 1 ? count : activeMatch - 1;
            CfxFindHandler.OnFindResultNative(FindHandler.NativePtr, Browser.NativePtr, findIdentifier, count, IntPtr.Zero, activeMatch, 1);
        }

        public void StopFinding(bool clearSelection)
        {
            findText = null;
            activeMatch = 0;
        }

        /// <summary>Gives the browser the focus, unless the focus handler cancels it.</summary>
        public void SetFocus(bool focus)
        {
            if (!focus)
                return;
            int cancel;
            CfxFocusHandler.NotifySetFocus(FocusHandler.NativePtr, out cancel, Browser.NativePtr, 0);
            if (cancel == 0)
            {
                Focus();
                CfxFocusHandler.NotifyGotFocus(FocusHandler.NativePtr, Browser.NativePtr);
            }
        }

        public int ReloadCount { get; private set; }

        public void Reload()
        {
            ReloadCount++;
            StopFinding(true);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Browser.Dispose();
                client.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
