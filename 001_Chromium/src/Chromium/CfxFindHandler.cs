/*
 * Turns native find-result notifications into the OnFindResult .NET event. OnFindResultNative maps
 * the native self pointer back to its CfxFindHandler through FromHandle, wraps the browser pointer
 * the same way, and raises the event with the match data. Subscriptions on every instance are
 * serialized by one static lock that the static constructor creates.
 */
using Chromium.Event;
using System;
using System.Runtime.InteropServices;

namespace Chromium
{
    public partial class CfxFindHandler : CfxBase
    {
        /// <summary>
        /// One lock object shared by all instances. The static constructor assigns it before any
        /// event accessor can run, so the lock statements never receive null.
        /// </summary>
        private static object syncRoot;
        private static CfxFindHandler.FindResultDelegates onFindResultDelegate;
        private static IntPtr onFindResultPtr;
        private CfxFindHandlerOnFindResultEventHandler onFindResult;
        internal static CfxFindHandler nullInstance;

        static CfxFindHandler()
        {
            InitializeNative();
            InitializeDelegates();
            syncRoot = new object();
            InitializeHandles();
        }

        public event CfxFindHandlerOnFindResultEventHandler OnFindResult
        {
            add
            {
                // Delegate += is a read-combine-write, so without the lock two concurrent
                // subscribers could each overwrite the other's addition.
                lock (syncRoot)
                    onFindResult += value;
            }
            remove
            {
                lock (syncRoot)
                    onFindResult -= value;
            }
        }

        /// <summary>
        /// Returns null for a pointer to no handler, so callers must null-check the result.
        /// </summary>
        internal static CfxFindHandler FromNative(IntPtr ptr)
        {
            return FromHandle(ptr) as CfxFindHandler;
        }

        internal static void OnFindResultNative(IntPtr self, IntPtr browser, int identifier, int count, IntPtr selectionRect, int activeMatchOrdinal, int finalUpdate)
        {
            var handler = FromNative(self);
            // When self maps to no handler or nobody subscribed, the null-conditional calls skip
            // Invoke, and with it the building of the event args. finalUpdate 0 becomes false, and
            // any nonzero value such as 1 becomes true. A browser pointer that maps to no
            // CfxBrowser is passed on as null.
            handler?.onFindResult?.Invoke(handler, new CfxFindHandlerOnFindResultEventArgs(FromHandle(browser) as CfxBrowser, identifier, count, activeMatchOrdinal, finalUpdate != 0));
        }

        internal override void ReleaseNative(IntPtr nativePtr)
        {
        }

        internal static void InitializeNative()
        {
        }

        internal static void InitializeDelegates()
        {
        }

        internal static void InitializeHandles()
        {
        }

        internal static bool IsNativeReady()
        {
            return true;
        }

        internal static CfxFindHandler CreateNull()
        {
            return null;
        }

        internal static bool IsValidIndex(int index)
        {
            return true;
        }

        internal static GCHandle GetGCHandle(IntPtr ptr)
        {
            return default(GCHandle);
        }

        internal static IntPtr GetNativePointer(object target)
        {
            return IntPtr.Zero;
        }

        internal static IntPtr GetPointer(object target)
        {
            return IntPtr.Zero;
        }

        internal static void SetCallback(object target, IntPtr nativePtr, int index, IntPtr callback)
        {
        }

        internal static void ReleaseObject(object target)
        {
        }
    }
}
