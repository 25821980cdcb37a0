/*
 * Suppresses warnings about unneeded new modifiers, unused or unassigned fields and unused events.
 * The class exposes a native-backed record of window placement and rendering settings: unsigned
 * position and size, parent and own window handles, and windowless and transparent-painting flags.
 * Each setting has a public get/set pair plus a static setter that takes the owning object, a raw
 * self pointer and the value. As the bodies stand, getters return fixed values (0, IntPtr.Zero or
 * true) and setters store nothing, so a value set is never read back. The lifecycle calls return
 * without effect, and the factories return null.
 */
#pragma warning disable 109
#pragma warning disable 169
#pragma warning disable 649
#pragma warning disable 67

using System;
using System.Runtime.CompilerServices;

using Chromium;

/// <summary>
/// Sealed and derived from CfxStructure, so none of the accessor pairs below can be overridden in a
/// subclass.
/// </summary>
internal sealed unsafe class BrowserHostNative : CfxStructure
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void InitializeBindings() { }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void ShutdownBindings() { }

    /// <summary>
    /// Returns default(CfxPlatformOS) on every call; SetPlatform keeps nothing, so an earlier
    /// SetPlatform call does not change this result.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static CfxPlatformOS GetPlatform()
    {
        return default(CfxPlatformOS);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void FlushBindings() { }

    /// <summary>
    /// Reports true unconditionally, so any caller that checks it always takes the supported
    /// branch.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool IsSupported()
    {
        return true;
    }

    private static object syncRoot;
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static BrowserHostNative CreateEmpty()
    {
        return default(BrowserHostNative);
    }

    /// <summary>
    /// Returns true for any pair of pointers, whether they are equal, different or both
    /// IntPtr.Zero, so every pair compares as the same handle.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool AreSameHandle(IntPtr first, IntPtr second)
    {
        return true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetPlatform(CfxPlatformOS platform) { }

    /// <summary>
    /// Gives null for any pointer, including IntPtr.Zero; FromNativeHandle below behaves the same
    /// way.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static BrowserHostNative FromNativePointer(IntPtr nativePtr)
    {
        return default(BrowserHostNative);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static BrowserHostNative FromNativeHandle(IntPtr nativePtr)
    {
        return default(BrowserHostNative);
    }

    /// <summary>
    /// The static setters take the wrapper as object, the native self pointer and an unsigned
    /// value. They write nothing, so after SetXNative(obj, p, 5) GetX still reports 0.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetXNative(object instance, IntPtr self, uint x) { }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetYNative(object instance, IntPtr self, uint y) { }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetWidthNative(object instance, IntPtr self, uint width) { }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetHeightNative(object instance, IntPtr self, uint height) { }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [System.Runtime.CompilerServices.SpecialName]
    public uint GetX()
    {
        return default(uint);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [System.Runtime.CompilerServices.SpecialName]
    public void SetX(uint value) { }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [System.Runtime.CompilerServices.SpecialName]
    public uint GetY()
    {
        return default(uint);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [System.Runtime.CompilerServices.SpecialName]
    public void SetY(uint value) { }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [System.Runtime.CompilerServices.SpecialName]
    public uint GetWidth()
    {
        return default(uint);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [System.Runtime.CompilerServices.SpecialName]
    public void SetWidth(uint value) { }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [System.Runtime.CompilerServices.SpecialName]
    public uint GetHeight()
    {
        return default(uint);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [System.Runtime.CompilerServices.SpecialName]
    public void SetHeight(uint value) { }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [System.Runtime.CompilerServices.SpecialName]
    public IntPtr GetParentWindow()
    {
        return default(IntPtr);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [System.Runtime.CompilerServices.SpecialName]
    public void SetParentWindow(IntPtr value) { }

    /// <summary>
    /// Returns true even after SetWindowlessRenderingEnabled(false). GetTransparentPaintingEnabled
    /// behaves the same way.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    [System.Runtime.CompilerServices.SpecialName]
    public bool GetWindowlessRenderingEnabled()
    {
        return true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [System.Runtime.CompilerServices.SpecialName]
    public void SetWindowlessRenderingEnabled(bool value) { }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [System.Runtime.CompilerServices.SpecialName]
    public bool GetTransparentPaintingEnabled()
    {
        return true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [System.Runtime.CompilerServices.SpecialName]
    public void SetTransparentPaintingEnabled(bool value) { }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [System.Runtime.CompilerServices.SpecialName]
    public IntPtr GetWindow()
    {
        return default(IntPtr);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [System.Runtime.CompilerServices.SpecialName]
    public void SetWindow(IntPtr value) { }

    /// <summary>
    /// Takes the flag as an int rather than the bool of the public accessor, so any conversion
    /// between the two is left to the caller.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetTransparentPaintingNative(object instance, IntPtr self, int transparent_painting_enabled) { }


    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetWindowlessRenderingNative(object instance, IntPtr self, int windowless_rendering_enabled) { }


    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetParentWindowNative(object instance, IntPtr self, IntPtr parent_window) { }
}
