/*
 * Connects native V8 function calls to managed code through a CfxV8Handler wrapper. The static
 * constructor runs the three setup methods and creates the lock object between them.
 * InvokeCallback receives the native call and writes its result, return value, exception and
 * release flag through out parameters. The Execute event's add and remove accessors store nothing.
 * The setup and helper methods have empty bodies or return fixed values, so the callback table and
 * pointer fields are never changed by the shown code.
 */
namespace Chromium
{
    using Chromium.Event;
    using System;
    using System.Runtime.InteropServices;

    public partial class CfxV8Handler : CfxBase
    {
        /// <summary>
        /// Lock object created inside the static constructor, so it is null while
        /// InitializeHandlers and RegisterHandlers run and set only from LoadHandlers onward.
        /// </summary>
        private static object syncRoot;

        private static CallbackTable onExecute;

        /// <summary>
        /// Field initializers run before the static constructor body, so this is already
        /// IntPtr.Zero when InitializeHandlers starts.
        /// </summary>
        private static IntPtr onExecutePtr = IntPtr.Zero;

        private CfxV8HandlerExecuteEventHandler m_Execute;

        internal static CfxV8Handler defaultHandler;

        /// <summary>
        /// Runs once, before first use of the type. The order matters: syncRoot is assigned after
        /// InitializeHandlers and RegisterHandlers, so only LoadHandlers can rely on it being
        /// non-null.
        /// </summary>
        static CfxV8Handler()
        {
            InitializeHandlers();
            RegisterHandlers();
            syncRoot = new object();
            LoadHandlers();
        }

        internal static CfxV8Handler WrapNativeHandler(IntPtr ptr)
        {
            return null;
        }

        /// <summary>
        /// Every out parameter is zeroed, as C# requires before return. The native side therefore
        /// sees result 0, no return value, no exception and a release flag of 0, whatever name and
        /// arguments it passes.
        /// </summary>
        internal static void InvokeCallback(
            IntPtr self,
            out int result,
            IntPtr name,
            int nameLength,
            IntPtr obj,
            int argumentsCount,
            IntPtr arguments,
            out IntPtr retval,
            out IntPtr exception,
            out int retvalRelease
        )
        {
            result = 0;
            retval = IntPtr.Zero;
            exception = IntPtr.Zero;
            retvalRelease = 0;
        }

        /// <summary>
        /// Both accessors are empty, so subscribing stores nothing in m_Execute.
        /// </summary>
        public event CfxV8HandlerExecuteEventHandler Execute
        {
            add
            {
            }

            remove
            {
            }
        }

        internal override void ReleaseNativeResources(IntPtr nativePtr)
        {
        }

        internal static void InitializeHandlers()
        {
        }

        internal static void RegisterHandlers()
        {
        }

        internal static void LoadHandlers()
        {
        }

        internal static bool IsRegistered()
        {
            return true;
        }

        internal static CfxV8Handler CreateHandler()
        {
            return null;
        }

        internal static bool AreSameNativeHandle(IntPtr first, IntPtr second)
        {
            return first == second;
        }

        /// <summary>
        /// Returns an unallocated GCHandle; its IsAllocated is false, and reading Target from it
        /// throws InvalidOperationException.
        /// </summary>
        internal static GCHandle GetGcHandle(IntPtr ptr)
        {
            return default(GCHandle);
        }

        /// <summary>
        /// Accepts any int, negatives and values past any table size included.
        /// </summary>
        internal static bool IsValidIndex(int index)
        {
            return true;
        }

        internal static void SetCallback(object obj, object callback, object state)
        {
        }

        internal static int CountCallbacks(object obj, IntPtr nativePtr)
        {
            return 0;
        }

        internal static int GetCallbackIndex(object obj)
        {
            return 0;
        }

        internal static IntPtr ExportCallbackHandle(object obj)
        {
            return IntPtr.Zero;
        }

        internal static IntPtr PinCallbackHandle(object obj)
        {
            return IntPtr.Zero;
        }

        internal static IntPtr GetCallbackPointer(object obj)
        {
            return IntPtr.Zero;
        }

        internal static object ResolveCallback(object obj, object key)
        {
            return null;
        }

        internal static void AttachCallback(object obj, IntPtr nativePtr, int index, IntPtr callback)
        {
        }

        internal static void DetachCallback(object obj)
        {
        }
    }
}
