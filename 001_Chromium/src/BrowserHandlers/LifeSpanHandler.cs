/*
 * Hands each newly created native browser to the owning client's ChromiumWebBrowser as soon as CEF
 * reports the creation.
 */
using Chromium;
using Chromium.Event;
using Chromium.WebBrowser;

namespace BrowserHandlers
{
    internal class LifeSpanHandler : CfxLifeSpanHandler
    {
        /// <summary>
        /// The constructor stores the BrowserClient here, and the after-created callback casts it
        /// back, so a non-null value of any other type would make that cast throw.
        /// </summary>
        internal object Owner;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal LifeSpanHandler(BrowserClient client)
        {
            Owner = client;
            ((CfxLifeSpanHandler)this).OnAfterCreated += OnAfterCreated;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnAfterCreated(object sender, CfxOnAfterCreatedEventArgs e)
        {
            ((BrowserClient)Owner).browser.Browser = e.Browser;
        }
    }
}
