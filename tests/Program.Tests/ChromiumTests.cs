/*
 * Checks the Chromium wrapper in four tests. ChromiumConfig is expected to set the CfxRuntime
 * library and cache paths and its schemes, and to dispose its browser on Close. The find toolbar
 * counts matches as "current/total" while searching and stepping through a loaded string.
 * StreamBuffer writes and reads values in order, even from a stream that is cut short or gives one
 * byte per read. The browser's client is expected to hand out the same handlers whose events the
 * test hooks. ChromiumConfig keeps its settings in CfxRuntime statics, so this class runs in the
 * shared collection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using App.Hooks.Context;
using Chromium;
using Chromium.Event;
using Chromium.WebBrowser;
using ChromiumBrowser;
using Xunit;

namespace Program.Tests
{
    [Collection("Shared statics")]
    public class ChromiumTests
    {
        [Fact]
        public void ConfigSetsUpTheRuntimeAndItsSchemes()
        {
            var path = Path.Combine(Path.GetTempPath(), "chrome");
            // Init with a folder is expected to use it for the library path and its Cache
            // subfolder for the cache, and to register the mydocument scheme.
            ChromiumConfig.Init(path);
            Assert.Equal(path, CfxRuntime.LibCefDirPath);
            Assert.Equal(Path.Combine(path, "Cache"), CfxRuntime.LocalBrowserCachePath);
            Assert.True(CfxRuntime.Schemes.ContainsKey("mydocument://qqq"));
            // Without an argument, Init is expected to fall back to the Chrome folder under the
            // base directory.
            ChromiumConfig.Init();
            Assert.Equal(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Chrome", "Cache"), CfxRuntime.LocalBrowserCachePath);
            var hand = new SchemeHand(null);
            ChromiumConfig.RegisterScheme("tax", hand);
            Assert.Same(hand, CfxRuntime.Schemes["tax://"]);

            ChromiumConfig.Browser = new ChromiumWebBrowser();
            // Close is expected to dispose the browser held in ChromiumConfig.Browser.
            ChromiumConfig.Close();
            Assert.True(ChromiumConfig.Browser.IsDisposed);
        }

        /// <summary>
        /// This returns the first child control of type T, or the first one whose Text matches when
        /// text is given; First throws when there is none.
        /// </summary>
        private static T Find<T>(Control parent, string text = null) where T : Control
            => parent.Controls.OfType<T>().First(c => text == null || c.Text == text);

        [Fact]
        public void FindToolbarShowsTheResultOfTheSearch()
        {
            using (var form = new Form())
            {
                var browser = new ChromiumWebBrowser { Dock = DockStyle.Fill };
                form.Controls.Add(browser);
                form.Show();
                // The text holds abc, ABC and abc, so a search that ignores case finds three
                // matches and a case-sensitive search for ABC finds one.
                browser.LoadString("税率 abc，ABC 与 abc");
                var bar = browser.FindToolbar;
                bar.Visible = true;
                var result = Find<Label>(bar);

                // A search lands on the first match (1/3) and Next moves to 2/3. Previous twice
                // goes from 2 to 1 and then wraps round to the last match, 3/3.
                bar.Search("abc");
                Assert.Equal("1/3", result.Text);
                Find<Button>(bar, "&Next").PerformClick();
                Assert.Equal("2/3", result.Text);
                Find<Button>(bar, "&Previous").PerformClick();
                Find<Button>(bar, "&Previous").PerformClick();
                Assert.Equal("3/3", result.Text);

                bar.MatchCase = true;
                bar.Search("ABC");
                Assert.Equal("1/1", result.Text);

                // An empty search is expected to clear the result to 0/0.
                bar.Search("");
                Assert.Equal("0/0", result.Text);

                // PerformClick does nothing for a button that cannot be selected, so the close
                // button is shown before it is clicked.
                bar.CloseButtonVisible = true;
                Find<Button>(bar, "X").PerformClick();
                Assert.False(bar.Visible);
            }
        }

        [Fact]
        public void StreamBufferReadsBackWhatItWrites()
        {
            var stream = new MemoryStream();
            var buffer = new StreamBuffer(stream);
            var when = new DateTime(2026, 12, 13, 8, 30, 0);
            // StreamBuffer writes no type tags that the test relies on, so each read below must
            // come in the same order as these writes.
            buffer.WriteInt(-7);
            buffer.WriteLong(long.MaxValue);
            buffer.WriteDouble(0.13);
            buffer.WriteBool(true);
            buffer.WriteString("申报");
            buffer.WriteStringArray(new[] { "a", "b" });
            buffer.WriteStringList(new List<string> { "c" });
            buffer.WriteInts(new[] { 1, 2 });
            buffer.WriteBytes(new byte[] { 9 });
            buffer.WriteDateTime(when);
            buffer.WriteColor(CfxColor.FromArgb(1, 2, 3, 4));

            stream.Position = 0;
            Assert.Equal(-7, buffer.ReadInt());
            Assert.Equal(long.MaxValue, buffer.ReadLong());
            // Exact equality means the double must come back unchanged, not rounded through text.
            Assert.Equal(0.13, buffer.ReadDouble());
            Assert.True(buffer.ReadBool());
            Assert.Equal("申报", buffer.ReadString());
            Assert.Equal(new[] { "a", "b" }, buffer.ReadStringArray());
            Assert.Equal(new List<string> { "c" }, buffer.ReadStringList());
            Assert.Equal(new[] { 1, 2 }, buffer.ReadInts());
            Assert.Equal(new byte[] { 9 }, buffer.ReadBytes());
            Assert.Equal(when, buffer.ReadDateTime());
            // FromArgb takes alpha, red, green and blue in that order, so green is the third
            // argument, 3.
            buffer.ReadColorInto(out var color);
            Assert.Equal(3, color.G);

            // A stream cut short in the middle of a string.
            var cut = new MemoryStream();
            new StreamBuffer(cut).WriteString("abcdef");
            // Keeping only the first six bytes of the encoded "abcdef" leaves the string
            // unfinished. Assert.Throws matches the exact type, so ReadString must throw Exception
            // itself, not a subclass.
            var truncated = new StreamBuffer(new MemoryStream(cut.ToArray().Take(6).ToArray()));
            Assert.Throws<Exception>(() => truncated.ReadString());

            // A pipe may hand on a message a few bytes at a time.
            var message = new MemoryStream();
            new StreamBuffer(message).WriteString("申报");
            new StreamBuffer(message).WriteBytes(new byte[] { 9, 8 });
            // Each Read on this stream gives at most one byte, so a reader that trusts a single
            // Read to fill its buffer would come up short; both values must still come back whole.
            var piped = new StreamBuffer(new OneByteAtATime(message.ToArray()));
            Assert.Equal("申报", piped.ReadString());
            Assert.Equal(new byte[] { 9, 8 }, piped.ReadBytes());
        }

        /// <summary>A stream that gives at most one byte per read.</summary>
        private class OneByteAtATime : MemoryStream
        {
            public OneByteAtATime(byte[] data) : base(data) { }

            /// <summary>
            /// A request for zero bytes still reads zero, because Math.Min passes on a count of 0
            /// unchanged.
            /// </summary>
            public override int Read(byte[] buffer, int offset, int count) => base.Read(buffer, offset, Math.Min(count, 1));
        }

        [Fact]
        public void BrowserClientHandsOnItsHandlersAndTheyRaiseTheirEvents()
        {
            using (var browser = new ChromiumWebBrowser())
            {
                Assert.NotNull(browser.Browser);
                // The client is expected to hand out the browser's own FindHandler object, not a
                // copy, so handlers added to browser.FindHandler see the find results.
                Assert.Same(browser.FindHandler, browser.Client.AskFindHandler());
                Assert.NotNull(browser.Client.AskRequestHandler());

                var seen = new List<string>();
                browser.FindHandler.OnFindResult += (s, e) => seen.Add("find " + e.MatchCount);
                // Setting Cancel in OnSetFocus is expected to stop the focus change, so OnGotFocus
                // never fires. The seen list ends with "set" after "find 2", the two matches of
                // "a" in "a a".
                browser.FocusHandler.OnSetFocus += (s, e) => { seen.Add("set"); e.Cancel = true; };
                browser.FocusHandler.OnGotFocus += (s, e) => seen.Add("got");
                browser.LoadString("a a");
                browser.Find("a", true, false);
                browser.SetFocus(true);
                Assert.Equal(new[] { "find 2", "set" }, seen);
            }
        }
    }
}
