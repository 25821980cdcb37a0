/*
 * Declares a remote task type deriving from CfrBase, with an Execute event and internal helpers
 * that are each marked NoInlining, so the JIT emits each one as its own call. Every body gives a
 * fixed result: factories and lookups return null, checks return true, pointer getters return
 * IntPtr.Zero, and the rest return at once. The members share no state and may be called in any
 * order.
 */
namespace Chromium.Remote {
using System.Runtime.CompilerServices;

using Chromium;
using Chromium.Remote;
using Chromium.Remote.Event;

using System;


///
/// <summary>
/// This class mirrors libcef (cef_task.h)
/// </summary>
public class CfrTask : CfrBase {

    /// <summary>
    /// Returns null for any proxyId, zero included.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static CfrTask FromNative(nint proxyId) {
        return null;
    }


    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static nint GetNativePointer() {
            return IntPtr.Zero;
    }

    #region External methods
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal override void Attach(nint proxyId) {
    }

    #endregion

    #region Event handlers

    /// <summary>
    /// <para>Task that has been scheduled.</para>
    /// </summary>
    public event CfrEventHandler Execute;
        
    /// <summary>
    /// Has an empty body, so raising through it reaches no Execute subscribers.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal void RaiseExecute(object sender, CfrEventArgs e) {
    }
	#endregion



    #region PInvoke

    /// <summary>
    /// Returns true for any two handles, so equal and unequal handles compare alike.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool CompareHandles(nint first, nint second) {
        return true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetNativeHandle() {
        return null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object ToManaged(object value) {
        return null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetHandleData(object value, nint handle) {
        return null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void ReleaseHandle(object value) {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool IsValid() {
        return true;
    }

    /// <summary>
    /// Returns null, so callers receive no CfrTask instance from it.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static CfrTask CreateTask() {
        return null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void CopyValue(object source, object target) {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void Reset() {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void Initialize() {
    }

    /// <summary>
    /// Returns IntPtr.Zero, the same as GetNativePointer.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static nint GetNativePointer2() {
        return IntPtr.Zero;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void AssignValue(object source, object target) {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetValue(object source, object key) {
        return null;
    }

    /// <summary>
    /// Returns null regardless of either argument.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object CombineHandles(object first, object second) {
        return null;
    }

    #endregion

}
}
