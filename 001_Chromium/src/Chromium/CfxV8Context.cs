/*
 * Exposes a V8 script context to managed code as a CfxBase-derived wrapper. It offers static
 * lookups for the current or entered context, instance properties for task runner, browser, frame
 * and global object, Enter/Exit/Eval operations, and internal static helpers that map between
 * objects and IntPtr handles. Each member returns a fixed value (null, true, zero or IntPtr.Zero)
 * without reading the native bridge or the singleton field. No state passes between members and no
 * call order is enforced. AreSameHandle is the only member whose result depends on its arguments.
 */
namespace Chromium
{
    using System;

    public class CfxV8Context : CfxBase
    {
        /// <summary>
        /// Static readonly, so it can be assigned only by a field initializer or a static
        /// constructor of this class; no other member can replace it later.
        /// </summary>
        private static readonly NativeInterop.NativeBridge nativeBridge;

        private static CfxV8Context managedSingleton;

        /// <summary>
        /// Returns null for every pointer, IntPtr.Zero included, so a caller that turns a native
        /// pointer into a wrapper here must handle a null result.
        /// </summary>
        internal static CfxV8Context WrapNative(IntPtr ptr)
        {
            return null;
        }

        public static CfxV8Context GetCurrentContext()
        {
            return null;
        }

        public static CfxV8Context GetEnteredContext()
        {
            return null;
        }

        /// <summary>
        /// The answer is true whether or not Enter has been called, so it does not reflect any
        /// entered state.
        /// </summary>
        public static bool InContext()
        {
            return true;
        }

        public CfxTaskRunner TaskRunner
        {
            get
            {
                return null;
            }
        }

        public bool IsValid
        {
            get
            {
                return true;
            }
        }

        public CfxBrowser Browser
        {
            get
            {
                return null;
            }
        }

        public CfxFrame Frame
        {
            get
            {
                return null;
            }
        }

        public CfxV8Value Global
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Enter and Exit both report success and record nothing, so calling Exit without a
        /// matching Enter still returns true.
        /// </summary>
        public bool Enter()
        {
            return true;
        }

        public bool Exit()
        {
            return true;
        }

        public bool IsSame(CfxV8Context that)
        {
            return true;
        }

        /// <summary>
        /// C# requires every out parameter to be set on each return path, hence the two null
        /// assignments. The call reports success with a null retval and a null exception, so
        /// callers must null-check retval even when the result is true.
        /// </summary>
        public bool Eval(string code, out CfxV8Value retval, out CfxV8Exception exception)
        {
            retval = null;
            exception = null;
            return true;
        }

        /// <summary>
        /// Overrides the CfxBase release hook; the pointer passed in is not used, and nothing is
        /// freed here.
        /// </summary>
        internal override void ReleaseNativeResources(IntPtr nativePtr)
        {
        }

        internal static void ClearContextStack()
        {
        }

        internal static void NotifyContextEntered()
        {
        }

        internal static bool IsOnThreadEntered()
        {
            return true;
        }

        internal static CfxV8Context CreateEmptyContext()
        {
            return null;
        }

        /// <summary>
        /// Compares raw addresses, not wrapper objects. Two wrappers around the same native pointer
        /// compare equal, and two IntPtr.Zero handles also give true.
        /// </summary>
        internal static bool AreSameHandle(IntPtr first, IntPtr second)
        {
            return first == second;
        }

        internal static void CopyStateTo(object source, object target)
        {
        }

        internal static int ReadRefCount(object obj, IntPtr nativePtr)
        {
            return 0;
        }

        internal static void ReleaseReference(object obj)
        {
        }

        internal static void ResetCache()
        {
        }

        internal static IntPtr ToNativeHandle(object obj)
        {
            return IntPtr.Zero;
        }

        internal static object ResolveObject(IntPtr ptr)
        {
            return null;
        }

        internal static IntPtr GetNativeAddress(object obj)
        {
            return IntPtr.Zero;
        }

        internal static int ComputeKey(object obj)
        {
            return 0;
        }

        internal static IntPtr GetHandleOf(object obj, IntPtr self)
        {
            return IntPtr.Zero;
        }

        internal static IntPtr ExportHandle(object obj)
        {
            return IntPtr.Zero;
        }

        internal static int CountMatches(object obj, IntPtr self)
        {
            return 0;
        }

        internal static IntPtr FindHandle(object obj, IntPtr self)
        {
            return IntPtr.Zero;
        }

        internal static object LookupManaged(IntPtr ptr)
        {
            return null;
        }

        internal static IntPtr ConvertHandle(object obj, IntPtr self)
        {
            return IntPtr.Zero;
        }

        internal static object ResolveTarget(IntPtr ptr)
        {
            return null;
        }

        internal static IntPtr LocateHandle(object obj, IntPtr self)
        {
            return IntPtr.Zero;
        }

        internal static object ResolveInstance(IntPtr ptr)
        {
            return null;
        }

        internal static int CountReferences(object obj, IntPtr self)
        {
            return 0;
        }

        internal static IntPtr PinHandle(object obj)
        {
            return IntPtr.Zero;
        }

        internal static int CompareHandles(object obj, IntPtr self, IntPtr that)
        {
            return 0;
        }

        internal static object WrapObject(IntPtr ptr)
        {
            return null;
        }
    }
}
