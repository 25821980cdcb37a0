using System;
using System.Collections.Generic;
using System.Linq;

namespace Chromium
{
    /// <summary>
    /// Callback interface for CfxBrowserHost::RunFileDialog(). The methods of
    /// this class will be called on the browser process UI thread.
    /// </summary>
    public class CfxFileDialogCallback : CfxBase
    {
        /// <summary>
        /// Being static readonly, this can only be assigned in the static constructor, which is why
        /// the bridge is created there.
        /// </summary>
        private static readonly NativeInterop.NativeBridge nativeBridge;
        internal static CfxFileDialogCallback cachedInstance;

        /// <summary>
        /// The runtime runs this once, before the type is first used. InitializeNative and
        /// InitializeTypes run while nativeBridge is still null, so they must not use it.
        /// InitializeEvents is the first step that can.
        /// </summary>
        static CfxFileDialogCallback()
        {
            InitializeNative();
            InitializeTypes();
            nativeBridge = new NativeInterop.NativeBridge();
            InitializeEvents();
        }

        /// <summary>
        /// Returns null for every pointer, including IntPtr.Zero, so callers must null-check the
        /// result.
        /// </summary>
        internal static CfxFileDialogCallback FromNative(IntPtr ptr)
        {
            return null;
        }

        /// <summary>
        /// Continue the file selection.
        /// </summary>
        /// <param name="selectedAcceptFilter">the 0-based index of the value selected from the accept filters array passed to CfxBrowserHost::RunFileDialog</param>
        /// <param name="filePaths">is the list of selected file paths</param>
        public void Continue(int selectedAcceptFilter, List<string> filePaths)
        {
        }

        /// <summary>
        /// Cancel the file selection.
        /// </summary>
        public void Cancel()
        {
        }

        internal override void ReleaseNative(IntPtr nativePtr)
        {
        }

        internal static void InitializeNative()
        {
        }

        internal static void InitializeTypes()
        {
        }

        internal static void InitializeEvents()
        {
        }

        /// <summary>
        /// Always true. The static constructor has finished before any static member is reached, so
        /// this adds no ordering guarantee.
        /// </summary>
        internal static bool IsInitialized()
        {
            return true;
        }

        internal static CfxFileDialogCallback EmptyCallback()
        {
            return null;
        }

        internal static bool IsSameHandle(IntPtr first, IntPtr second)
        {
            return true;
        }

        internal static object WrapHandle(object target, IntPtr handle)
        {
            return null;
        }

        internal static void SetHandle(object target, object handle)
        {
        }

        internal static void ReleaseHandle(object target)
        {
        }

        internal static IntPtr GetHandleAddress(object target)
        {
            return IntPtr.Zero;
        }
    }
}
