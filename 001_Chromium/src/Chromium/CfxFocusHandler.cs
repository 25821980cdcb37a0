/*
 * Turns three native focus notifications, take, set and got focus, into .NET events on the
 * CfxFocusHandler that the native self pointer maps to through FromHandle. Each Notify method
 * resolves the handler, wraps the browser pointer and raises its event if anyone subscribed.
 * NotifySetFocus also reports the subscribers' Cancel choice back to native code as an int. Adding
 * and removing handlers on all three events and all instances goes through one static lock created
 * by the static constructor.
 */
using Chromium.Event;
using System;
using System.Runtime.InteropServices;

namespace Chromium
{
    public partial class CfxFocusHandler : CfxBase
    {
        /// <summary>
        /// Shared by all three events and every instance. It is assigned in the static constructor,
        /// which runs before any accessor, so lock never receives null.
        /// </summary>
        private static object syncRoot;
        private static CfxFocusHandler.TakeFocusDelegates onTakeFocusDelegate;
        private static IntPtr onTakeFocusPtr;
        private static CfxFocusHandler.SetFocusDelegates onSetFocusDelegate;
        private static IntPtr onSetFocusPtr;
        private static CfxFocusHandler.GotFocusDelegates onGotFocusDelegate;
        private static IntPtr onGotFocusPtr;
        private CfxOnTakeFocusEventHandler onTakeFocus;
        private CfxOnSetFocusEventHandler onSetFocus;
        private CfxOnGotFocusEventHandler onGotFocus;
        private static CfxFocusHandler cachedInstance;

        static CfxFocusHandler()
        {
            InitializeNative();
            syncRoot = new object();
        }

        /// <summary>
        /// Explicit accessors replace the compiler's default ones so that each += and -= on the
        /// backing delegate happens under syncRoot.
        /// </summary>
        public event CfxOnTakeFocusEventHandler OnTakeFocus
        {
            add
            {
                lock (syncRoot)
                    onTakeFocus += value;
            }
            remove
            {
                lock (syncRoot)
                    onTakeFocus -= value;
            }
        }

        public event CfxOnSetFocusEventHandler OnSetFocus
        {
            add
            {
                lock (syncRoot)
                    onSetFocus += value;
            }
            remove
            {
                lock (syncRoot)
                    onSetFocus -= value;
            }
        }

        public event CfxOnGotFocusEventHandler OnGotFocus
        {
            add
            {
                lock (syncRoot)
                    onGotFocus += value;
            }
            remove
            {
                lock (syncRoot)
                    onGotFocus -= value;
            }
        }

        /// <summary>
        /// The focus handler that ptr is the handle of, or null when it is none, so callers must
        /// null-check the result.
        /// </summary>
        internal static CfxFocusHandler FromNative(IntPtr ptr)
        {
            return FromHandle(ptr) as CfxFocusHandler;
        }

        internal static void NotifyTakeFocus(IntPtr self, IntPtr browser, int next)
        {
            var handler = FromNative(self);
            // Nothing is allocated or raised when self maps to no CfxFocusHandler or the event has
            // no subscribers. next 0 becomes false, and any nonzero value becomes true.
            handler?.onTakeFocus?.Invoke(handler, new CfxOnTakeFocusEventArgs(FromHandle(browser) as CfxBrowser, next != 0));
        }

        /// <summary>
        /// returnValue is 1 when a subscriber cancels the focus change, else 0.
        /// </summary>
        internal static void NotifySetFocus(IntPtr self, out int returnValue, IntPtr browser, int source)
        {
            var handler = FromNative(self);
            // The args are built outside the null checks so that e exists on every path.
            // returnValue is an out parameter and must be assigned even when self maps to no
            // handler or nobody subscribed.
            var e = new CfxOnSetFocusEventArgs(FromHandle(browser) as CfxBrowser, source);
            // All subscribers receive the same e, so the Cancel value read below is whatever the
            // last subscriber to write it left there.
            handler?.onSetFocus?.Invoke(handler, e);
            // Example: one subscriber sets Cancel to true and none resets it, so returnValue is 1;
            // if Cancel is false, it is 0.
            returnValue = e.Cancel ? 1 : 0;
        }

        internal static void NotifyGotFocus(IntPtr self, IntPtr browser)
        {
            var handler = FromNative(self);
            // Same pattern as NotifyTakeFocus with only the browser to pass. A browser pointer
            // that maps to no CfxBrowser is passed on as null.
            handler?.onGotFocus?.Invoke(handler, new CfxOnGotFocusEventArgs(FromHandle(browser) as CfxBrowser));
        }

        internal override void ReleaseNative(IntPtr nativePtr)
        {
        }

        internal static void InitializeNative()
        {
        }

        internal static bool IsNativeReady()
        {
            return true;
        }

        internal static CfxFocusHandler CreateNull()
        {
            return null;
        }

        internal static bool IsSameHandle(IntPtr first, IntPtr second)
        {
            return true;
        }

        internal static IntPtr WrapHandle(object target, IntPtr nativePtr)
        {
            return IntPtr.Zero;
        }

        internal static GCHandle GetGCHandle(IntPtr ptr)
        {
            return default(GCHandle);
        }

        internal static void SetFocusState(object target, object state, object value)
        {
        }

        internal static int GetFocusState(object target, IntPtr nativePtr)
        {
            return 0;
        }

        internal static bool IsValidReason(int reason)
        {
            return true;
        }

        internal static void SetTakeFocusDelegate(object target, object handler, object value)
        {
        }

        internal static void SetSetFocusDelegate(object target, object handler, object value)
        {
        }

        internal static void InitializeDelegates()
        {
        }

        internal static IntPtr GetFocusPointer(object target)
        {
            return IntPtr.Zero;
        }

        internal static IntPtr GetFocusHandle(object target)
        {
            return IntPtr.Zero;
        }

        internal static void SetFocusCallback(object target, IntPtr nativePtr, int index, IntPtr callback)
        {
        }

        internal static object WrapDelegate(object target, object handler)
        {
            return null;
        }

        internal static void ReleaseObject(object target)
        {
        }

        internal static object CombineDelegates(object first, object second)
        {
            return null;
        }
    }
}
