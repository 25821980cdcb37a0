namespace Chromium.Remote {
using System.Runtime.CompilerServices;

using Chromium;
using Chromium.Remote;
using Chromium.Remote.Event;

using System;
using System.Runtime.InteropServices;
using System.Linq;


///
/// <summary>
/// This class mirrors libcef (cef_runtime.h)
/// </summary>
public abstract class CfrRuntime {

    /// <summary>
    /// One slot shared by the whole AppDomain. Being internal, only code in this assembly can read
    /// or replace it.
    /// </summary>
    internal static CfrRuntime Instance;

    #region Marshaller

    /// <summary>
    /// Nesting this inside CfrRuntime means an unqualified Marshal here resolves to this class, not
    /// System.Runtime.InteropServices.Marshal, even though that namespace is imported. Callers
    /// outside write CfrRuntime.Marshal.
    /// </summary>
    public class Marshal {

        /// <summary>
        /// This is a separate static slot from CfrRuntime.Instance. A nested type's static field is
        /// not shared with the outer type.
        /// </summary>
        internal static Marshal Instance;

        /// <summary>
        /// <para>Allocates a block of global memory to use with CEF.</para>
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] /// <returns> (RemotePtr)</returns>
        public static RemotePtr AllocHGlobal(int cb) {
    return default(RemotePtr);
        }
        
        /// <summary>
        /// <para>Free a block of global memory allocated via Marshal.AllocHGlobal() or </para>
        /// <para>cef_string_userfree_alloc().</para>
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] /// <param name="hglobal">(RemotePtr) </param>  /// <returns>(void)</returns>
        public static void FreeHGlobal(RemotePtr hglobal){
        }
        
        /// <summary>
        /// The arguments follow the framework's Marshal.Copy(byte[], int, IntPtr, int) order:
        /// managed array, start index in it, remote destination, byte count. For example,
        /// startIndex 4 and length 8 send source[4] through source[11].
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] /// <param name="source">(byte[]) </param>  /// <param name="startIndex">(int) </param>  /// <param name="destination">(RemotePtr) </param>  /// <param name="length">(int) </param>  /// <returns>(void)</returns>
        public static void Copy(byte[] source, int startIndex, RemotePtr destination, int length){
        }
        
        /// <summary>
        /// This is the reverse direction. The remote source comes first, then the managed array,
        /// the index where writing into it starts, and the byte count. startIndex + length must not
        /// exceed destination.Length.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] /// <param name="source">(RemotePtr) </param>  /// <param name="destination">(byte[]) </param>  /// <param name="startIndex">(int) </param>  /// <param name="length">(int) </param>  /// <returns>(void)</returns>
        public static void Copy(RemotePtr source, byte[] destination, int startIndex, int length){
        }


        /// <summary>
        /// The constructor is public, so code outside this assembly can create a Marshal even
        /// though CreateMarshal is internal.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Marshal() { }

        /// <summary>
        /// NoInlining keeps each of these members a separate call that the JIT never folds into its
        /// caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetNativeHandle() {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsValid() {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Marshal CreateMarshal() {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ToNative(object value) {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CopyObject(object source, object target) {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Release() {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Flush() {
        }
    }
    #endregion

    /// <summary>
    /// <para>Returns true if the current thread is the specified CEF thread.</para>
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] /// <returns> (bool)</returns>
    public static bool CurrentlyOn(CfxThreadId threadId) {
        return true;
    }

    /// <summary>
    /// <para>Perform a best-effort conversion of a URL to a more user-friendly string</para>
    /// <para>for desplay in the UI. The scheme portion may be omitted or shown with less</para>
    /// <para>typographical emphasis. The "passwd" portion of the username/password will</para>
    /// <para>always be omitted. See</para>
    /// <para>components/url_formatter/url_formatter.h for more details.</para>
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] /// <returns> (string)</returns>
    public static string FormatUrlForSecurityDisplay(string originUrl, string languages) {
        return null;
    }

    /// <summary>
    /// <para>Post a CfxTask for delayed execution on the specified CEF thread. Equivalent to using</para>
    /// <para>the CfrTaskRunner.GetForThread().PostDelayedTask() method.</para>
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] /// <returns> (bool)</returns>
    public static bool PostDelayedTask(CfxThreadId threadId, CfrTask task, long delayMs) {
        // delayMs is a 64-bit millisecond count, so 2500 asks for a delay of 2.5 seconds.
        return true;
    }

    /// <summary>
    /// <para>Post a CfxTask to execute on the specified CEF thread. Equivalent to using</para>
    /// <para>the CfrTaskRunner.GetForThread().PostTask() method.</para>
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] /// <returns> (bool)</returns>
    public static bool PostTask(CfxThreadId threadId, CfrTask task) {
        return true;
    }

    /// <summary>
    /// <para>Register a new V8 extension with the specified Javascript code and CfxV8Handler.</para>
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] /// <returns> (bool)</returns>
    public static bool RegisterExtension(string extensionName, string javascriptCode, CfrV8Handler handler) {
        return true;
    }

    /// <summary>
    /// <para>This function should be called from the application entry point function to</para>
    /// <para>execute a secondary process. It can be used to run secondary processes from</para>
    /// <para>the browser client executable (default behavior) or from a separate</para>
    /// <para>executable specified by the CefSettings.browser_subprocess_path value. If</para>
    /// <para>called for the browser process (identified by no "type" command-line value)</para>
    /// <para>it will return immediately with a value of -1. If called for a recognized</para>
    /// <para>secondary process it will block until the process should exit and then return</para>
    /// <para>the process exit code. The |application| parameter may be empty.</para>
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] /// <returns> (int)</returns>
    public static int ExecuteProcess(CfrApp application) {
        return 0;
    }

    #region PInvoke

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetNativeHandle() {
        return null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object ToManaged(object value) {
        return null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void CopyValue(object source, object target) {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool IsInitialized() {
        return true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static CfrRuntime CreateInstance() {
        return null;
    }

    /// <summary>
    /// nint is pointer-sized, so the returned value is 4 bytes wide in a 32-bit process and 8 bytes
    /// in a 64-bit one.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static nint GetNativePointer(object value) {
        return IntPtr.Zero;
    }
}
#endregion

}
