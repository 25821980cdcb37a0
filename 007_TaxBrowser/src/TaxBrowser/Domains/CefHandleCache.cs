/*
 * Groups one Chromium client object and ten handler objects in public fields that callers assign;
 * the class itself creates, registers and releases none of them and has no constructor of its own.
 */
using System.Runtime.CompilerServices;
using Chromium;
namespace TaxBrowser.Domains
{
    public class CefHandleCache
    {
        // 0 缓存控件对象实现，防止被垃圾回收器回收
        public CfxContextMenuHandler ContextMenuHandler;
        public CfxJsDialogHandler JsDialogHandler;
        public CfxDialogHandler DialogHandler;
        public CfxLifeSpanHandler LifeSpanHandler;
        public CfxLoadHandler LoadHandler;
        public CfxDisplayHandler DisplayHandler;
        public CfxKeyboardHandler KeyboardHandler;
        public CfxDownloadHandler DownloadHandler;
        public CfxRequestHandler RequestHandler;

        public CfxFocusHandler FocusHandler;

        /// <summary>
        /// Setting this field does not attach any of the handler fields above to the client.
        /// </summary>
        public CfxClient Client;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Equals(object obj)
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetHashCode()
        {
            return 0;
        }
    }
}
