// Stand-in for the ChromiumFX / CEF browser engine (a renderer, not to be had here): only the
// types and members 001 and 007 use. Compiled into 001's assembly, whose classes override its
// internal members. It renders nothing; a browser holds the text of its page.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Chromium.Event;
using Chromium.WebBrowser;

namespace Chromium
{
    /// <summary>Base of the engine's objects; NativePtr is a handle the native callbacks take.</summary>
    public abstract class CfxBase : IDisposable
    {
        private GCHandle handle;

        protected CfxBase()
        {
            handle = GCHandle.Alloc(this, GCHandleType.Weak);
        }

        /// <summary>
        /// In this stub, a weak handle to this managed object, which FromHandle turns back into the
        /// object. In ChromiumFX, NativePtr points to the native CEF structure.
        /// </summary>
        public IntPtr NativePtr => handle.IsAllocated ? GCHandle.ToIntPtr(handle) : IntPtr.Zero;

        internal static object FromHandle(IntPtr ptr) => ptr == IntPtr.Zero ? null : GCHandle.FromIntPtr(ptr).Target;

        internal virtual void ReleaseNative(IntPtr nativePtr)
        {
        }

        public void Dispose()
        {
            if (!handle.IsAllocated)
                return;
            ReleaseNative(NativePtr);
            handle.Free();
        }
    }

    public struct CfxColor
    {
        public byte A, R, G, B;

        public static CfxColor FromArgb(byte a, byte r, byte g, byte b) => new CfxColor { A = a, R = r, G = g, B = b };
    }

    /// <summary>The runtime's settings and the custom schemes registered with it.</summary>
    public static class CfxRuntime
    {
        public static string LibCefDirPath;
        public static string CacheData;
        public static string LocalBrowserCachePath;
        public static bool PersistSessionCookies;
        public static string DisableFeatures;
        public static string EnableFeatures;
        public static readonly Dictionary<string, SchemeHand> Schemes = new Dictionary<string, SchemeHand>();

        /// <summary>Requests for scheme://domain/ go to hand (an empty domain: any domain).</summary>
        public static void RegisterScheme(string scheme, string domain, SchemeHand hand, bool isStandard, bool isLocal, bool isDisplayIsolated)
        {
            Schemes[scheme + "://" + domain] = hand;
        }
    }

    /// <summary>Handles the requests of a custom scheme for a browser (null: any browser).</summary>
    public class SchemeHand
    {
        public SchemeHand(ChromiumWebBrowser browser)
        {
            Browser = browser;
        }

        public ChromiumWebBrowser Browser { get; }
    }

    /// <summary>One browser: the text of the page it shows.</summary>
    public class CfxBrowser : CfxBase
    {
        public string Url { get; internal set; }
        public string Text { get; internal set; } = "";
    }

    public class CfxLifeSpanHandler : CfxBase
    {
        public event CfxOnAfterCreatedEventHandler OnAfterCreated;

        internal void RaiseAfterCreated(CfxBrowser browser) => OnAfterCreated?.Invoke(this, new CfxOnAfterCreatedEventArgs(browser));
    }

    public class CfxRequestHandler : CfxBase { }
    public class CfxContextMenuHandler : CfxBase { }
    public class CfxLoadHandler : CfxBase { }
    public class CfxDisplayHandler : CfxBase { }
    public class CfxDownloadHandler : CfxBase { }
    public class CfxDragHandler : CfxBase { }
    public class CfxDialogHandler : CfxBase { }
    public class CfxGeolocationHandler : CfxBase { }
    public class CfxJsDialogHandler : CfxBase { }
    public class CfxKeyboardHandler : CfxBase { }

    public partial class CfxFindHandler
    {
        internal delegate void FindResultDelegates(IntPtr self, IntPtr browser, int identifier, int count, IntPtr selectionRect, int activeMatchOrdinal, int finalUpdate);
    }

    public partial class CfxFocusHandler
    {
        internal delegate void TakeFocusDelegates(IntPtr self, IntPtr browser, int next);
        internal delegate void SetFocusDelegates(IntPtr self, out int returnValue, IntPtr browser, int source);
        internal delegate void GotFocusDelegates(IntPtr self, IntPtr browser);
    }

    /// <summary>The engine asks a client for each handler through these events.</summary>
    public class CfxClient : CfxBase
    {
        public event CfxGetLifeSpanHandlerEventHandler GetLifeSpanHandler;
        public event CfxGetRequestHandlerEventHandler GetRequestHandler;
        public event CfxGetContextMenuHandlerEventHandler GetContextMenuHandler;
        public event CfxGetLoadHandlerEventHandler GetLoadHandler;
        public event CfxGetDisplayHandlerEventHandler GetDisplayHandler;
        public event CfxGetDownloadHandlerEventHandler GetDownloadHandler;
        public event CfxGetDragHandlerEventHandler GetDragHandler;
        public event CfxGetDialogHandlerEventHandler GetDialogHandler;
        public event CfxGetFindHandlerEventHandler GetFindHandler;
        public event CfxGetFocusHandlerEventHandler GetFocusHandler;
        public event CfxGetGeolocationHandlerEventHandler GetGeolocationHandler;
        public event CfxGetJsDialogHandlerEventHandler GetJsDialogHandler;
        public event CfxGetKeyboardHandlerEventHandler GetKeyboardHandler;

        private static T Ask<T, TArgs>(Delegate handlers, CfxClient client) where TArgs : CfxGetHandlerEventArgs, new() where T : CfxBase
        {
            var e = new TArgs();
            handlers?.DynamicInvoke(client, e);
            return (T)e.ReturnValue;
        }

        public CfxLifeSpanHandler AskLifeSpanHandler() => Ask<CfxLifeSpanHandler, CfxGetLifeSpanHandlerEventArgs>(GetLifeSpanHandler, this);
        public CfxRequestHandler AskRequestHandler() => Ask<CfxRequestHandler, CfxGetRequestHandlerEventArgs>(GetRequestHandler, this);
        public CfxFindHandler AskFindHandler() => Ask<CfxFindHandler, CfxGetFindHandlerEventArgs>(GetFindHandler, this);
        public CfxFocusHandler AskFocusHandler() => Ask<CfxFocusHandler, CfxGetFocusHandlerEventArgs>(GetFocusHandler, this);
    }
}

namespace Chromium.Event
{
    public class CfxEventArgs : EventArgs { }

    public abstract class CfxGetHandlerEventArgs : CfxEventArgs
    {
        internal object ReturnValue;

        public void SetReturnValue(object value) => ReturnValue = value;
    }

    public class CfxGetLifeSpanHandlerEventArgs : CfxGetHandlerEventArgs { }
    public class CfxGetRequestHandlerEventArgs : CfxGetHandlerEventArgs { }
    public class CfxGetContextMenuHandlerEventArgs : CfxGetHandlerEventArgs { }
    public class CfxGetLoadHandlerEventArgs : CfxGetHandlerEventArgs { }
    public class CfxGetDisplayHandlerEventArgs : CfxGetHandlerEventArgs { }
    public class CfxGetDownloadHandlerEventArgs : CfxGetHandlerEventArgs { }
    public class CfxGetDragHandlerEventArgs : CfxGetHandlerEventArgs { }
    public class CfxGetDialogHandlerEventArgs : CfxGetHandlerEventArgs { }
    public class CfxGetFindHandlerEventArgs : CfxGetHandlerEventArgs { }
    public class CfxGetFocusHandlerEventArgs : CfxGetHandlerEventArgs { }
    public class CfxGetGeolocationHandlerEventArgs : CfxGetHandlerEventArgs { }
    public class CfxGetJsDialogHandlerEventArgs : CfxGetHandlerEventArgs { }
    public class CfxGetKeyboardHandlerEventArgs : CfxGetHandlerEventArgs { }

    public delegate void CfxGetLifeSpanHandlerEventHandler(object sender, CfxGetLifeSpanHandlerEventArgs e);
    public delegate void CfxGetRequestHandlerEventHandler(object sender, CfxGetRequestHandlerEventArgs e);
    public delegate void CfxGetContextMenuHandlerEventHandler(object sender, CfxGetContextMenuHandlerEventArgs e);
    public delegate void CfxGetLoadHandlerEventHandler(object sender, CfxGetLoadHandlerEventArgs e);
    public delegate void CfxGetDisplayHandlerEventHandler(object sender, CfxGetDisplayHandlerEventArgs e);
    public delegate void CfxGetDownloadHandlerEventHandler(object sender, CfxGetDownloadHandlerEventArgs e);
    public delegate void CfxGetDragHandlerEventHandler(object sender, CfxGetDragHandlerEventArgs e);
    public delegate void CfxGetDialogHandlerEventHandler(object sender, CfxGetDialogHandlerEventArgs e);
    public delegate void CfxGetFindHandlerEventHandler(object sender, CfxGetFindHandlerEventArgs e);
    public delegate void CfxGetFocusHandlerEventHandler(object sender, CfxGetFocusHandlerEventArgs e);
    public delegate void CfxGetGeolocationHandlerEventHandler(object sender, CfxGetGeolocationHandlerEventArgs e);
    public delegate void CfxGetJsDialogHandlerEventHandler(object sender, CfxGetJsDialogHandlerEventArgs e);
    public delegate void CfxGetKeyboardHandlerEventHandler(object sender, CfxGetKeyboardHandlerEventArgs e);

    public class CfxOnAfterCreatedEventArgs : CfxEventArgs
    {
        public CfxOnAfterCreatedEventArgs(CfxBrowser browser) { Browser = browser; }
        public CfxBrowser Browser { get; }
    }
    public delegate void CfxOnAfterCreatedEventHandler(object sender, CfxOnAfterCreatedEventArgs e);

    public class CfxFindHandlerOnFindResultEventArgs : CfxEventArgs
    {
        public CfxFindHandlerOnFindResultEventArgs(CfxBrowser browser, int identifier, int count, int activeMatchOrdinal, bool finalUpdate)
        {
            Browser = browser; Identifier = identifier; MatchCount = count; ActiveMatchOrdinal = activeMatchOrdinal; FinalUpdate = finalUpdate;
        }
        public CfxBrowser Browser { get; }
        public int Identifier { get; }
        public int MatchCount { get; }
        public int ActiveMatchOrdinal { get; }
        public bool FinalUpdate { get; }
    }
    public delegate void CfxFindHandlerOnFindResultEventHandler(object sender, CfxFindHandlerOnFindResultEventArgs e);

    public class CfxOnTakeFocusEventArgs : CfxEventArgs
    {
        public CfxOnTakeFocusEventArgs(CfxBrowser browser, bool next) { Browser = browser; Next = next; }
        public CfxBrowser Browser { get; }
        public bool Next { get; }
    }
    public delegate void CfxOnTakeFocusEventHandler(object sender, CfxOnTakeFocusEventArgs e);

    public class CfxOnSetFocusEventArgs : CfxEventArgs
    {
        public CfxOnSetFocusEventArgs(CfxBrowser browser, int source) { Browser = browser; Source = source; }
        public CfxBrowser Browser { get; }
        public int Source { get; }
        /// <summary>True cancels the focus change.</summary>
        public bool Cancel { get; set; }
    }
    public delegate void CfxOnSetFocusEventHandler(object sender, CfxOnSetFocusEventArgs e);

    public class CfxOnGotFocusEventArgs : CfxEventArgs
    {
        public CfxOnGotFocusEventArgs(CfxBrowser browser) { Browser = browser; }
        public CfxBrowser Browser { get; }
    }
    public delegate void CfxOnGotFocusEventHandler(object sender, CfxOnGotFocusEventArgs e);
}

namespace Chromium.Remote.Event
{
    /// <summary>A call from a page's script into a .NET function.</summary>
    public class CfrV8HandlerExecuteEventArgs : EventArgs
    {
        public string Name { get; set; }
        public object[] Arguments { get; set; }
        public object ReturnValue { get; private set; }
        public void SetReturnValue(object value) => ReturnValue = value;
    }
}
