/*
 * Suppresses warnings about unneeded new modifiers, unused or unassigned fields and unused events.
 * The class wraps a window-info structure that holds extended style, style, window name, signed
 * position and size, parent window, menu, visibility, transparent painting and the window handle.
 * Each setting has a get/set pair plus a static setter that takes the owner, a self pointer and
 * the raw value. Type initialization calls PrepareRuntime first and then loads the native module
 * only when GetCurrentPlatform reports Windows. As written, getters return fixed values (0, null,
 * IntPtr.Zero or true), setters keep nothing and factories return null, so settings never
 * round-trip.
 */
#pragma warning disable 109
#pragma warning disable 169
#pragma warning disable 649
#pragma warning disable 67

using System;

using System.Runtime.CompilerServices;

using Chromium;

/// <include file="cpp_doc.xml" path="class[@name='CefWindowInfo']/*"/>
internal sealed unsafe class WindowNative : CfxStructure
{
    /// <summary>
    /// Called first from the static constructor, ahead of the platform query; its body does
    /// nothing.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void PrepareRuntime() { }

    /// <summary>
    /// Returns default(CfxPlatformOS) on every call and ignores SetCurrentPlatform. The static
    /// constructor's Windows check therefore depends only on which enum member that default is.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static CfxPlatformOS GetCurrentPlatform()
    {
        return default(CfxPlatformOS);
    }

    private static object syncRoot;

    /// <summary>
    /// Runs once, before first access to the type. If anything here throws, later uses of
    /// WindowNative fail with TypeInitializationException. LoadNativeModule is skipped for every
    /// platform value other than Windows.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    static WindowNative()
    {
        PrepareRuntime();
        if (GetCurrentPlatform() == CfxPlatformOS.Windows)
        {
            LoadNativeModule();
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void LoadNativeModule() { }

    /// <summary>
    /// Returns true whether or not the static constructor's steps have run.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool IsInitialized()
    {
        return true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static WindowNative CreateEmpty()
    {
        return default(WindowNative);
    }

    /// <summary>
    /// Any two pointers compare as the same handle, including IntPtr.Zero paired with a non-zero
    /// pointer.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool AreSameHandle(IntPtr first, IntPtr second)
    {
        return true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void ShutdownNativeLibrary() { }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetCurrentPlatform(CfxPlatformOS platform) { }

    /// <summary>
    /// Both this method and FromNativeAddress return null for any pointer, so callers must handle a
    /// null wrapper.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static WindowNative FromNativeHandle(IntPtr nativePtr)
    {
        return default(WindowNative);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static WindowNative FromNativeAddress(IntPtr nativePtr)
    {
        return default(WindowNative);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetExStyleNative(object instance, IntPtr self, int ex_style) { }

    /// <summary>
    /// Returns null for every combination of pointer and kind value.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object WrapNativeObject(IntPtr nativePtr, int kind)
    {
        return default(object);
    }

    /// <summary>
    /// Receives the name as a raw pointer plus a separate length rather than a string; nothing is
    /// written.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetWindowNameNative(object instance, IntPtr self, IntPtr window_name_str, int window_name_length) { }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetStyleNative(object instance, IntPtr self, int style) { }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetXNative(object instance, IntPtr self, int x) { }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetYNative(object instance, IntPtr self, int y) { }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetWidthNative(object instance, IntPtr self, int width) { }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetHeightNative(object instance, IntPtr self, int height) { }

    /// <summary>
    /// SpecialName marks these Get/Set methods as special-named for tools. They are still ordinary
    /// methods called by name, not a C# property.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    [System.Runtime.CompilerServices.SpecialName]
    public int GetExStyle()
    {
        return default(int);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [System.Runtime.CompilerServices.SpecialName]
    public void SetExStyle(int value) { }

    /// <summary>
    /// Returns null, not an empty string, so callers should test for null before using string
    /// members such as Length.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    [System.Runtime.CompilerServices.SpecialName]
    public string GetWindowName()
    {
        return default(string);
    }

    /// <summary>
    /// Ignores the value, whether it is null, empty or text, so GetWindowName stays null
    /// afterwards.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    [System.Runtime.CompilerServices.SpecialName]
    public void SetWindowName(string value) { }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [System.Runtime.CompilerServices.SpecialName]
    public int GetStyle()
    {
        return default(int);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [System.Runtime.CompilerServices.SpecialName]
    public void SetStyle(int value) { }

    /// <summary>
    /// Coordinates and sizes are signed int here, unlike the uint fields of BrowserHostNative, so a
    /// value such as -10 can be passed without a cast.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    [System.Runtime.CompilerServices.SpecialName]
    public int GetX()
    {
        return default(int);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [System.Runtime.CompilerServices.SpecialName]
    public void SetX(int value) { }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [System.Runtime.CompilerServices.SpecialName]
    public int GetY()
    {
        return default(int);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [System.Runtime.CompilerServices.SpecialName]
    public void SetY(int value) { }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [System.Runtime.CompilerServices.SpecialName]
    public int GetWidth()
    {
        return default(int);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [System.Runtime.CompilerServices.SpecialName]
    public void SetWidth(int value) { }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [System.Runtime.CompilerServices.SpecialName]
    public int GetHeight()
    {
        return default(int);
    }

    /// <summary>
    /// Like the other setters, it keeps nothing, so GetHeight still returns 0 after SetHeight(600).
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    [System.Runtime.CompilerServices.SpecialName]
    public void SetHeight(int value) { }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetWindowNative(object instance, IntPtr self, IntPtr window) { }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [System.Runtime.CompilerServices.SpecialName]
    public IntPtr GetParentWindow()
    {
        return default(IntPtr);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [System.Runtime.CompilerServices.SpecialName]
    public void SetParentWindow(IntPtr value) { }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [System.Runtime.CompilerServices.SpecialName]
    public IntPtr GetMenu()
    {
        return default(IntPtr);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [System.Runtime.CompilerServices.SpecialName]
    public void SetMenu(IntPtr value) { }

    /// <summary>
    /// Returns true even after SetVisible(false), because SetVisible stores nothing.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    [System.Runtime.CompilerServices.SpecialName]
    public bool IsVisible()
    {
        return true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [System.Runtime.CompilerServices.SpecialName]
    public void SetVisible(bool value) { }

    /// <summary>
    /// Reports true regardless of any earlier SetTransparentPaintingEnabled call.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    [System.Runtime.CompilerServices.SpecialName]
    public bool GetTransparentPaintingEnabled()
    {
        return true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [System.Runtime.CompilerServices.SpecialName]
    public void SetTransparentPaintingEnabled(bool value) { }

    /// <summary>
    /// Returns IntPtr.Zero whatever SetWindow or SetWindowNative was given.
    /// </summary>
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
    /// Takes the flag as an int rather than a bool, matching the other static setters' raw-value
    /// form.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetTransparentPaintingNative(object instance, IntPtr self, int transparent_painting_enabled) { }

    /// <summary>
    /// Both this method and SetParentWindowNative take the handle as IntPtr and leave the structure
    /// unchanged, so GetMenu and GetParentWindow keep returning IntPtr.Zero.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetMenuNative(object instance, IntPtr self, IntPtr menu) { }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetParentWindowNative(object instance, IntPtr self, IntPtr parent_window) { }
}
