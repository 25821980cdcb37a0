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
public class CfrTaskRunner : CfrBase {

    /// <summary>
    /// This static slot is separate from CfrRuntime.Instance and shared across the AppDomain. Only
    /// this assembly can set it.
    /// </summary>
    internal static CfrTaskRunner Instance;

    /// <summary>
    /// The proxy id is nint, so it keeps pointer width in both 32-bit and 64-bit processes.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static CfrTaskRunner FromNative(nint proxyId) {
        return null;
    }

    /// <summary>
    /// <para>Returns the task runner for the current thread. Only CEF threads will have</para>
    /// <para>task runners. An empty task runner will be returned if this method is called</para>
    /// <para>on an invalid thread.</para>
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] /// <returns> (CfrTaskRunner)</returns>
    public static CfrTaskRunner GetForCurrentThread() {
        return null;
    }

    /// <summary>
    /// <para>Returns the task runner for the specified CEF thread.</para>
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] /// <returns> (CfrTaskRunner)</returns>
    public static CfrTaskRunner GetForThread(CfxThreadId threadId) {
        // The parameter is a CfxThreadId value, not a managed thread id, so a managed thread's
        // ManagedThreadId cannot be passed here.
        return null;
    }

    /// <summary>
    /// <para>Returns true if this object is pointing to the same task runner as |that|</para>
    /// <para>object.</para>
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] /// <returns> (bool)</returns>
    public bool IsSame(CfrTaskRunner that) {
        // |that| is typed CfrTaskRunner, so comparing against any other kind of proxy does not
        // compile.
        return true;
    }

    /// <summary>
    /// <para>Returns true if this task runner belongs to the current thread.</para>
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] /// <returns> (bool)</returns>
    public bool BelongsToCurrentThread() {
        return true;
    }

    /// <summary>
    /// <para>Returns true if this task runner is for the specified CEF thread.</para>
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] /// <returns> (bool)</returns>
    public bool BelongsToThread(CfxThreadId threadId) {
        return true;
    }

    /// <summary>
    /// <para>Post a task for execution on the thread associated with this task runner.</para>
    /// <para>Execution will occur asynchronously.</para>
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] /// <param name="task">(CfrTask) </param>  /// <returns>(bool)</returns>
    public bool PostTask(CfrTask task) {
        return true;
    }

    /// <summary>
    /// <para>Post a task for delayed execution on the thread associated with this task</para>
    /// <para>runner. Execution will occur asynchronously. Delayed tasks are not</para>
    /// <para>supported on V8 WebWorker threads and will be executed without the</para>
    /// <para>specified delay.</para>
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] /// <param name="task">(CfrTask) </param>  /// <param name="delayMs">(long) </param>  /// <returns>(bool)</returns>
    public bool PostDelayedTask(CfrTask task, long delayMs) {
        // delayMs counts milliseconds as a long. For example, 1500 asks for a delay of 1.5
        // seconds.
        return true;
    }


    #region External methods
    /// <summary>
    /// This overrides the CfrBase member and takes the same proxy id type that FromNative receives.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal override void Attach(nint proxyId) {
    }

    #endregion

    #region PInvoke

    /// <summary>
    /// The two handles are compared as nint values, with no boxing.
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
    internal static object GetHandleData(object value, nint handle) {
        return null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool IsValid() {
        return true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static CfrTaskRunner CreateTaskRunner() {
        return null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void CopyValue(object source, object target) {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object ToManaged(object value) {
        return null;
    }

    /// <summary>
    /// Only the handle is passed in, so the result depends on nothing but that pointer-sized value.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object WrapHandle(nint handle) {
        return null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void Initialize() {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void Reset() {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void AssignValue(object source, object target) {
    }

    /// <summary>
    /// The return value is pointer-sized, 4 or 8 bytes depending on process bitness.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static nint GetNativePointer(object value) {
        return IntPtr.Zero;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetNativePointer(object value, nint handle) {
    }

    #endregion

}
}
