namespace Chromium.Remote {
using System.Runtime.CompilerServices;

using Chromium;
using Chromium.Remote;
using Chromium.Remote.Event;

using System;
using System.Linq;


///
/// <summary>
/// This class mirrors libcef (cef_scheme.h)
/// </summary>
public class CfrSchemeRegistrar : CfrBase {

    /// <summary>
    /// Proxy ids are nint rather than int, so an id keeps full pointer width in both 32-bit and
    /// 64-bit processes.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static CfrSchemeRegistrar FromNative(nint proxyId) {
        return null;
    }


    #region External methods
    /// <summary>
    /// This overrides the abstract-or-virtual member of CfrBase. It takes the same proxy id type
    /// that FromNative receives.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal override void Attach(nint proxyId) {
    }


    /// <summary>
    /// <para>Add a custom scheme.</para>
    /// <para />
    /// <para>This function may be called on any thread. It should only be called once</para>
    /// <para>per unique |scheme_name| value. If |scheme_name| is already registered or</para>
    /// <para>if an error occurs this function will return false.</para>
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] /// <param name="schemeName">(string) The name of the scheme to add.</param> /// <param name="isStandard">(bool) True if the scheme should be treated as a standard scheme.</param> /// <param name="isLocal">(bool) True if the scheme should be treated as local (i.e. with the same security rules as those applied to "file" URLs).</param> /// <param name="isDisplayIsolated">(bool) True if the scheme should be treated as display-isolated (i.e. only have access to documents from the same scheme when showing such a document directly in the main browser window).</param> /// <returns>(bool)</returns>
    public bool AddCustomScheme(string schemeName, bool isStandard, bool isLocal, bool isDisplayIsolated) {
        return true;
    }
    
    #endregion

    #region PInvoke

    /// <summary>
    /// Both handles are passed as nint, so the comparison involves no boxing, unlike the
    /// object-typed helpers below.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool CompareHandles(nint first, nint second) {
        return true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object ToNativeValue(object value) {
        return null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetSchemeData(object value, nint handle) {
        return null;
    }

    /// <summary>
    /// This is static and takes no arguments, so it cannot look at any particular registrar
    /// instance.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool IsValid() {
        return true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static CfrSchemeRegistrar CreateRegistrar() {
        return null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void ResetState() {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void Initialize() {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static nint GetNativePointer(object value) {
        return IntPtr.Zero;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void CopyValue(object source, object target) {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetNativePointer(object value, nint handle) {
    }

    #endregion

}
}
