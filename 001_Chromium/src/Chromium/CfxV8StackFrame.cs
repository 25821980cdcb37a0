/*
 * Wraps one frame of a V8 stack trace, exposing script name, script name or source URL, function
 * name, line, column and eval/constructor flags. The static constructor calls PrepareFrames,
 * creates the native bridge, then calls FinalizeFrames. The property getters and static helpers
 * return fixed values without reading that bridge or the singleton field, so frames carry no
 * per-instance data.
 */
namespace Chromium
{
    using System;

    public class CfxV8StackFrame : CfxBase
    {
        private static readonly NativeInterop.NativeBridge nativeBridge;

        private static CfxV8StackFrame managedSingleton;

        /// <summary>
        /// Because nativeBridge is static readonly, this constructor is the only place that can
        /// assign it. PrepareFrames runs while the field is still null, and FinalizeFrames runs
        /// after the new bridge exists.
        /// </summary>
        static CfxV8StackFrame()
        {
            PrepareFrames();
            nativeBridge = new NativeInterop.NativeBridge();
            FinalizeFrames();
        }

        /// <summary>
        /// Returns null for every pointer, so callers that wrap native frames receive no object.
        /// </summary>
        internal static CfxV8StackFrame WrapFrame(IntPtr ptr)
        {
            return null;
        }

        /// <summary>
        /// True for every instance, whatever native frame it was meant to describe.
        /// </summary>
        public bool IsValid
        {
            get
            {
                return true;
            }
        }

        public string ScriptName
        {
            get
            {
                return null;
            }
        }

        public string ScriptNameOrSourceUrl
        {
            get
            {
                return null;
            }
        }

        public string FunctionName
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Line and column both read 0 for every frame, so they cannot locate a frame in a script.
        /// </summary>
        public int LineNumber
        {
            get
            {
                return 0;
            }
        }

        public int Column
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// IsEval and IsConstructor are both true, so one frame reports itself as eval code and as
        /// a constructor call at the same time.
        /// </summary>
        public bool IsEval
        {
            get
            {
                return true;
            }
        }

        public bool IsConstructor
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Overrides the CfxBase release hook; the native pointer is ignored and nothing is freed.
        /// </summary>
        internal override void ReleaseNativeResources(IntPtr nativePtr)
        {
        }

        internal static void PrepareFrames()
        {
        }

        internal static void FinalizeFrames()
        {
        }

        /// <summary>
        /// Reports true without checking any frame or stack state.
        /// </summary>
        internal static bool HasFrame()
        {
            return true;
        }

        internal static CfxV8StackFrame CreateEmptyFrame()
        {
            return null;
        }

        internal static object GetFrameData(object obj, IntPtr ptr)
        {
            return null;
        }

        internal static void ResetFrames()
        {
        }

        internal static IntPtr ExportFrameHandle(object obj)
        {
            return IntPtr.Zero;
        }

        internal static int CountFrameEntries(object obj, IntPtr self)
        {
            return 0;
        }

        internal static IntPtr FindFrameHandle(object obj, IntPtr self)
        {
            return IntPtr.Zero;
        }

        internal static object ResolveFrameObject(IntPtr ptr)
        {
            return null;
        }

        internal static IntPtr LocateFrameHandle(object obj, IntPtr self)
        {
            return IntPtr.Zero;
        }

        internal static IntPtr GetFrameHandle(object obj, IntPtr self)
        {
            return IntPtr.Zero;
        }

        internal static int CountFrameDepth(object obj, IntPtr self)
        {
            return 0;
        }

        internal static int CountFrameLines(object obj, IntPtr self)
        {
            return 0;
        }

        internal static int CountFrameColumns(object obj, IntPtr self)
        {
            return 0;
        }

        internal static void AttachFrame(object obj, IntPtr ptr)
        {
        }
    }
}
