/*
 * Suppresses warnings about unneeded new modifiers, unused or unassigned fields and unused events.
 * The class connects write-handler callbacks to .NET events: Write, Seek, Tell, Flush and
 * MayBlock. Each callback has a private handler field, a static delegate and function-pointer
 * pair, an Attach…Handler hook and an InvokeNative… entry that returns its result through an out
 * parameter. The type initializer runs RegisterCallbacks before it creates syncRoot, so code
 * running during registration must not lock on syncRoot. As shown, the event accessors store no
 * subscribers, the invoke entries report 0, and the lookups return null, IntPtr.Zero or a default
 * GCHandle.
 */
#pragma warning disable 109
#pragma warning disable 169
#pragma warning disable 649
#pragma warning disable 67

using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Chromium
{
    /// <include file="cpp_doc.xml" path="class[@name='CefWriteHandler']/*"/>
    public unsafe partial class CfxWriteHandler : CfxBase
    {
        /// <summary>
        /// The add and remove accessors leave this field unchanged, so it keeps its default null.
        /// The same holds for the other four handler fields.
        /// </summary>
        private Chromium.Event.CfxWriteEventHandler writeHandlers;

        /// <include file="cpp_doc.xml" path="class[@name='CefWriteHandler']/Write/*"/>
        public event Chromium.Event.CfxWriteEventHandler Write
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add { }

            [MethodImpl(MethodImplOptions.NoInlining)]
            remove { }
        }
        private Chromium.Event.CfxSeekEventHandler seekHandlers;

        /// <include file="cpp_doc.xml" path="class[@name='CefWriteHandler']/Seek/*"/>
        public event Chromium.Event.CfxSeekEventHandler Seek
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add { }

            [MethodImpl(MethodImplOptions.NoInlining)]
            remove { }
        }
        private Chromium.Event.CfxTellEventHandler tellHandlers;

        /// <include file="cpp_doc.xml" path="class[@name='CefWriteHandler']/Tell/*"/>
        public event Chromium.Event.CfxTellEventHandler Tell
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add { }

            [MethodImpl(MethodImplOptions.NoInlining)]
            remove { }
        }
        private Chromium.Event.CfxFlushEventHandler flushHandlers;

        /// <include file="cpp_doc.xml" path="class[@name='CefWriteHandler']/Flush/*"/>
        public event Chromium.Event.CfxFlushEventHandler Flush
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add { }

            [MethodImpl(MethodImplOptions.NoInlining)]
            remove { }
        }
        private Chromium.Event.CfxMayBlockEventHandler mayBlockHandlers;

        /// <include file="cpp_doc.xml" path="class[@name='CefWriteHandler']/MayBlock/*"/>
        public event Chromium.Event.CfxMayBlockEventHandler MayBlock
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add { }

            [MethodImpl(MethodImplOptions.NoInlining)]
            remove { }
        }

        /// <summary>
        /// Overrides the base release hook but does nothing with the given pointer.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void ReleaseNative(IntPtr nativePtr) { }

        private static object syncRoot;

        /// <summary>
        /// Runs once, before the type's first use. syncRoot is still null while RegisterCallbacks
        /// executes, because it is assigned only afterwards.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static CfxWriteHandler()
        {
            RegisterCallbacks();
            syncRoot = new object();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static unsafe void RegisterCallbacks() { }

        /// <summary>
        /// Takes no argument and returns true, so the result cannot depend on any particular
        /// handler instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsValid()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static CfxWriteHandler CreateEmpty()
        {
            return default(CfxWriteHandler);
        }

        private static CfxWriteHandler emptyInstance;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool AreSameHandle(IntPtr first, IntPtr second)
        {
            return true;
        }

        /// <summary>
        /// A delegate handed to native code as a function pointer must stay referenced from managed
        /// code for as long as native code may call it, and a static field can hold that reference.
        /// The matching …NativePtr field is typed to hold the pointer.
        /// </summary>
        private static CfxWriteHandler.NativeWriteDelegate writeNative;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static IntPtr GetNativeHandle(object instance, IntPtr nativePtr)
        {
            return default(IntPtr);
        }

        private static IntPtr writeNativePtr;

        /// <summary>
        /// Returns default(GCHandle), whose IsAllocated is false; reading Target on it throws
        /// InvalidOperationException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static GCHandle GetGCHandle(IntPtr handle)
        {
            return default(GCHandle);
        }

        private static CfxWriteHandler.NativeSeekDelegate seekNative;

        /// <summary>
        /// Accepts the instance, sender and args as object and uses none of them. The Seek, Tell,
        /// Flush and MayBlock hooks likewise do nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AttachWriteHandler(object instance, object sender, object args) { }

        private static IntPtr seekNativePtr;

        private static CfxWriteHandler.NativeTellDelegate tellNative;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AttachSeekHandler(object instance, object sender, object args) { }

        private static IntPtr tellNativePtr;

        private static CfxWriteHandler.NativeFlushDelegate flushNative;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AttachTellHandler(object instance, object sender, object args) { }

        private static IntPtr flushNativePtr;

        private static CfxWriteHandler.NativeMayBlockDelegate mayBlockNative;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AttachFlushHandler(object instance, object sender, object args) { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AttachMayBlockHandler(object instance, object sender, object args) { }

        private static IntPtr mayBlockNativePtr;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearCallbacks() { }

        /// <summary>
        /// Every code counts as success: 0, 1 and -1 all return true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsSuccessCode(int code)
        {
            return true;
        }

        /// <summary>
        /// Returns null for any pointer, IntPtr.Zero included.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static CfxWriteHandler FromNativeHandle(IntPtr nativePtr)
        {
            return default(CfxWriteHandler);
        }

        /// <summary>
        /// Assigns result before returning, as an out parameter requires. The result is 0 whatever
        /// is passed; for example, size 4 and count 10 still give 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InvokeNativeWrite(IntPtr self, out int result, IntPtr data, int size, int count) { result = default(int); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InvokeNativeSeek(IntPtr self, out int result, long offset, int origin) { result = default(int); }

        /// <summary>
        /// The position is reported as a long, so the result here is 0L rather than an int.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InvokeNativeTell(IntPtr self, out long result) { result = default(long); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InvokeNativeFlush(IntPtr self, out int result) { result = default(int); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InvokeNativeMayBlock(IntPtr self, out int result) { result = default(int); }

        /// <summary>
        /// Both this method and GetHandleOf return IntPtr.Zero for any object, including null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static IntPtr GetPointerOf(object instance)
        {
            return default(IntPtr);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static IntPtr GetHandleOf(object instance)
        {
            return default(IntPtr);
        }

        /// <summary>
        /// Ignores the slot index and the callback pointer, so nothing is written into the native
        /// structure.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetNativeCallback(object instance, IntPtr nativePtr, int index, IntPtr callback) { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisposeObject(object instance) { }

        /// <summary>
        /// Unlike Delegate.Combine, this returns null even when only one argument is null and the
        /// other is a delegate.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CombineDelegates(object first, object second)
        {
            return default(object);
        }

        /// <summary>
        /// Returns null for any source and value, so removing a delegate yields no remaining
        /// invocation list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RemoveDelegate(object source, object value)
        {
            return default(object);
        }
    }
}
