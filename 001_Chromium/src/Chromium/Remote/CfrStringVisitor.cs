/*
 * Declares a remote string-visitor type deriving from CfrBase, with a Visit event and a set of
 * internal helpers. Each member is marked NoInlining, so the JIT emits it as its own call. Every
 * body gives a fixed result: factories and lookups return null, validity and handle checks return
 * true, pointer getters return IntPtr.Zero, and the rest return at once. The members therefore
 * share no state and need no call order.
 */
namespace Chromium.Remote {
using System.Runtime.CompilerServices;

using Chromium;
using Chromium.Remote;
using Chromium.Remote.Event;

using System;


///
/// <summary>
/// This class mirrors libcef (cef_string_visitor.h)
/// </summary>
public class CfrStringVisitor : CfrBase {

    /// <summary>
    /// Returns null for any proxyId, zero included, so callers get no wrapper object from this
    /// factory.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static CfrStringVisitor FromNative(nint proxyId) {
        return null;
    }


    #region External methods
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal override void Attach(nint proxyId) {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static nint GetNativePointer() {
            return IntPtr.Zero;
    }

    #endregion

    #region Event handlers

    /// <summary>
    /// <para>Method that will be executed.</para>
    /// </summary>
    public event Event.CfrStringVisitorVisitEventHandler Visit;
        
    /// <summary>
    /// Has an empty body, so calling it does not invoke the handlers subscribed to Visit.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal void RaiseVisit(object sender, CfrStringVisitorVisitEventArgs e) {
    }
	#endregion



    #region PInvoke

    /// <summary>
    /// Returns true for every pair of handles, including two different ones or two zeros.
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
    internal static void SetNativeData(object value, nint handle, object data) {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void ReleaseHandle(object value) {
    }

    /// <summary>
    /// Reports true without inspecting any state.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool IsValid() {
        return true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static CfrStringVisitor CreateVisitor() {
        return null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void AssignValue(object source, object target) {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void NotifyVisit(object sender, object visitor, object data) {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void Shutdown() {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void Initialize() {
    }

    /// <summary>
    /// Returns IntPtr.Zero, the same as GetNativePointer; the two differ only in name.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static nint GetNativePointer2() {
        return IntPtr.Zero;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void CopyValue(object source, object target) {
    }

    /// <summary>
    /// Returns null whatever source and key are passed, including null.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetValue(object source, object key) {
        return null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetNativePointer(object value, nint handle) {
    }

    #endregion

}
}
