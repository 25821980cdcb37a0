/*
 * Wraps a V8 exception so managed code can read its message, source line, resource name, line
 * number and start/end positions and columns. The property getters return null or zero for every
 * instance. The static lastException field is the only shared state the code reads:
 * HasPendingError reports whether it holds a reference. ResetExceptionState, FlushErrorLog and
 * ClearPendingError have empty bodies, so they leave that field as it was.
 */
namespace Chromium
{
    using System;

    public class CfxV8Exception : CfxBase
    {
        private static readonly NativeInterop.NativeBridge nativeBridge;

        /// <summary>
        /// Internal rather than private, so any code in the assembly can set it. HasPendingError
        /// answers from its current value alone.
        /// </summary>
        internal static CfxV8Exception lastException;

        internal static CfxV8Exception WrapException(IntPtr ptr)
        {
            return null;
        }

        public string Message
        {
            get
            {
                return null;
            }
        }

        public string SourceLine
        {
            get
            {
                return null;
            }
        }

        public string ScriptResourceName
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// This getter and the position and column getters below return 0 for every instance, so a
        /// zero value carries no location information.
        /// </summary>
        public int LineNumber
        {
            get
            {
                return 0;
            }
        }

        public int StartPosition
        {
            get
            {
                return 0;
            }
        }

        public int EndPosition
        {
            get
            {
                return 0;
            }
        }

        public int StartColumn
        {
            get
            {
                return 0;
            }
        }

        public int EndColumn
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// Overrides the CfxBase release hook; the pointer is ignored and nothing is released.
        /// </summary>
        internal override void ReleaseNativeResources(IntPtr nativePtr)
        {
        }

        internal static void ResetExceptionState()
        {
        }

        internal static void FlushErrorLog()
        {
        }

        /// <summary>
        /// Leaves lastException untouched, so HasPendingError returns the same value before and
        /// after this call.
        /// </summary>
        internal static void ClearPendingError()
        {
        }

        /// <summary>
        /// For example, once lastException is assigned a wrapper this returns true, and it returns
        /// false again only after the field is set back to null.
        /// </summary>
        internal static bool HasPendingError()
        {
            return lastException != null;
        }

        internal static CfxV8Exception CreateEmptyException()
        {
            return null;
        }

        /// <summary>
        /// Pointer equality: the same address gives true, and two IntPtr.Zero values also compare
        /// equal.
        /// </summary>
        internal static bool IsSameException(IntPtr first, IntPtr second)
        {
            return first == second;
        }

        internal static object GetExceptionData(object obj, IntPtr ptr)
        {
            return null;
        }

        internal static void SetExceptionData(object obj, object data)
        {
        }

        internal static int CountExceptionFrames(object obj, IntPtr nativePtr)
        {
            return 0;
        }

        internal static void DisposeHandle(object obj)
        {
        }

        internal static IntPtr GetExceptionHandle(object obj, IntPtr self)
        {
            return IntPtr.Zero;
        }

        internal static object ResolveExceptionObject(IntPtr ptr)
        {
            return null;
        }

        internal static IntPtr ExportExceptionHandle(object obj)
        {
            return IntPtr.Zero;
        }

        internal static IntPtr FindExceptionHandle(object obj, IntPtr self)
        {
            return IntPtr.Zero;
        }

        internal static IntPtr LocateExceptionHandle(object obj, IntPtr self)
        {
            return IntPtr.Zero;
        }

        internal static int CountExceptionHandles(object obj, IntPtr self)
        {
            return 0;
        }

        internal static int CountPendingErrors(object obj, IntPtr self)
        {
            return 0;
        }

        internal static int CountStackEntries(object obj, IntPtr self)
        {
            return 0;
        }

        internal static int CountMessages(object obj, IntPtr self)
        {
            return 0;
        }
    }
}
