using System;
using System.Linq;

namespace Chromium
{
    /// <summary>
    /// Class used to represent a frame in the browser window. When used in the
    /// browser process the methods of this class may be called on any thread unless
    /// otherwise indicated in the comments. When used in the render process the
    /// methods of this class may only be called on the main thread.
    /// </summary>
    public class CfxFrame : CfxBase
    {
        /// <summary>
        /// Being static readonly, this can only be assigned in the static constructor, which is why
        /// the bridge is created there.
        /// </summary>
        private static readonly NativeInterop.NativeBridge nativeBridge;
        internal static CfxFrame cachedNullFrame;

        /// <summary>
        /// Runs once, before the type is first used. InitializeNative and InitializeFields run
        /// while nativeBridge is still null, so they must not use it. InitializeMethods is the
        /// first step that can.
        /// </summary>
        static CfxFrame()
        {
            InitializeNative();
            InitializeFields();
            nativeBridge = new NativeInterop.NativeBridge();
            InitializeMethods();
        }

        /// <summary>
        /// Returns null for every pointer, including IntPtr.Zero, so callers must null-check the
        /// result.
        /// </summary>
        internal static CfxFrame FromNative(IntPtr ptr)
        {
            return null;
        }

        /// <summary>
        /// True if this object is currently attached to a valid frame.
        /// </summary>
        public bool IsValid
        {
            get { return true; }
        }

        /// <summary>
        /// True if this is the main (top-level) frame.
        /// </summary>
        public bool IsMain
        {
            get { return true; }
        }

        /// <summary>
        /// True if this is the focused frame.
        /// </summary>
        public bool IsFocused
        {
            get { return true; }
        }

        /// <summary>
        /// Get the name for this frame. If the frame has an assigned name (for
        /// example, set via the iframe "name" attribute) then that value will be
        /// returned. Otherwise a unique name will be constructed based on the frame
        /// parent hierarchy. The main (top-level) frame will always have an empty name
        /// value.
        /// </summary>
        public string Name
        {
            // Returns null for every frame, the main frame included. Callers that test for an
            // empty name must also accept null.
            get { return null; }
        }

        /// <summary>
        /// Get the globally unique identifier for this frame.
        /// </summary>
        public Int64 Identifier
        {
            // Int64 is the same type as the long returned by NativeGetIdentifier, so the value
            // needs no widening or narrowing between the two.
            get { return 0; }
        }

        /// <summary>
        /// Get the parent of this frame or NULL if this is the main (top-level)
        /// frame.
        /// </summary>
        public CfxFrame Parent
        {
            // Returns null for every frame. A loop that climbs through Parent therefore stops
            // after the first step.
            get { return null; }
        }

        /// <summary>
        /// Get the URL currently associated with this frame.
        /// </summary>
        public string Url
        {
            get { return null; }
        }

        /// <summary>
        /// Get the browser that this frame belongs to.
        /// </summary>
        public CfxBrowser Browser
        {
            // Returns null, so callers must null-check before using the browser.
            get { return null; }
        }

        /// <summary>
        /// Get the V8 context associated with the frame. This function can only be
        /// called from the render process.
        /// </summary>
        public CfxV8Context V8Context
        {
            // Returns null, so callers must null-check before using the context.
            get { return null; }
        }

        /// <summary>
        /// Execute undo in this frame.
        /// </summary>
        public void Undo()
        {

        }

        /// <summary>
        /// Execute redo in this frame.
        /// </summary>
        public void Redo()
        {

        }

        /// <summary>
        /// Execute cut in this frame.
        /// </summary>
        public void Cut()
        {

        }

        /// <summary>
        /// Execute copy in this frame.
        /// </summary>
        public void Copy()
        {

        }

        /// <summary>
        /// Execute paste in this frame.
        /// </summary>
        public void Paste()
        {

        }

        /// <summary>
        /// Execute delete in this frame.
        /// </summary>
        public void Delete()
        {

        }

        /// <summary>
        /// Execute select all in this frame.
        /// </summary>
        public void SelectAll()
        {

        }

        /// <summary>
        /// Save this frame's HTML source to a temporary file and open it in the
        /// default text viewing application. This function can only be called from
        /// the browser process.
        /// </summary>
        public void ViewSource()
        {

        }

        /// <summary>
        /// Retrieve this frame's HTML source as a string sent to the specified
        /// visitor.
        /// </summary>
            public void GetSource(CfxStringVisitor visitor)
        {

        }

        /// <summary>
        /// Retrieve this frame's display text as a string sent to the specified
        /// visitor.
        /// </summary>
        public void GetText(CfxStringVisitor visitor)
        {

        }

        /// <summary>
        /// Load the request represented by the |request| object.
		/// </summary>
        public void LoadRequest(CfxRequest request)
        {

        }

        /// <summary>
        /// Load the specified |url|.
        /// </summary>
        public void LoadUrl(String url)
        {

        }

        /// <summary>
        /// Load the contents of |string_val| with the specified dummy |url|. |url|
        /// should have a standard scheme (for example, http scheme) or behaviors like
        /// link clicks and web security restrictions may not behave as expected.
        /// </summary>
        public void LoadString(String stringVal, String url)
        {

        }

        /// <summary>
        /// Execute a string of JavaScript code in this frame. The |script_url|
        /// parameter is the URL where the script in question can be found, if any.
        /// The renderer may request this URL to show the developer the source of the
        /// error.  The |start_line| parameter is the base line number to use for error
        /// reporting.
        ///</summary>
        public void ExecuteJavaScript(String code, String scriptUrl, int startLine)
        {

        }

        /// <summary>
        /// Visit the DOM document. This function can only be called from the render
        /// process.
        /// </summary>
        public void VisitDom(CfxDomVisitor visitor)
        {

        }

        internal override void ReleaseNative(IntPtr nativePtr)
        {
        }

        internal static void InitializeNative()
        {
        }

        internal static void InitializeFields()
        {
        }

        internal static void InitializeMethods()
        {
        }

        internal static bool IsNativeReady()
        {
            return true;
        }

        internal static CfxFrame CreateNull()
        {
            return null;
        }

        internal static bool IsSameHandle(IntPtr first, IntPtr second)
        {
            return true;
        }

        internal static object WrapHandle(object target, IntPtr handle)
        {
            return null;
        }

        internal static void SetHandle(object target, object handle)
        {
        }

        internal static IntPtr GetNativePointer(object target)
        {
            return IntPtr.Zero;
        }

        internal static int NativeIsValid(object function, IntPtr self)
        {
            return 0;
        }

        internal static int NativeIsMain(object function, IntPtr self)
        {
            return 0;
        }

        internal static int NativeIsFocused(object function, IntPtr self)
        {
            return 0;
        }

        internal static IntPtr NativeGetParent(object function, IntPtr self)
        {
            return IntPtr.Zero;
        }

        internal static long NativeGetIdentifier(object function, IntPtr self)
        {
            return 0L;
        }

        /// <summary>
        /// The URL comes back as a native pointer, not a managed string.
        /// </summary>
        internal static IntPtr NativeGetUrl(object function, IntPtr self)
        {
            return IntPtr.Zero;
        }

        internal static object GetNameObject(IntPtr ptr)
        {
            return null;
        }

        internal static IntPtr NativeGetBrowser(object function, IntPtr self)
        {
            return IntPtr.Zero;
        }

        internal static object GetV8ContextObject(IntPtr ptr)
        {
            return null;
        }

        internal static object GetBrowserObject(IntPtr ptr)
        {
            return null;
        }

        internal static void NativeUndo(object function, IntPtr self)
        {
        }

        internal static void NativeRedo(object function, IntPtr self)
        {
        }

        internal static void NativeCut(object function, IntPtr self)
        {
        }

        internal static void NativeCopy(object function, IntPtr self)
        {
        }

        internal static void NativePaste(object function, IntPtr self)
        {
        }

        internal static void NativeDelete(object function, IntPtr self)
        {
        }

        internal static IntPtr GetNativeObject(object target)
        {
            return IntPtr.Zero;
        }

        /// <summary>
        /// The visitor crosses as a raw pointer, not as the CfxStringVisitor wrapper, so it must be
        /// converted before this call.
        /// </summary>
        internal static void NativeGetSource(object function, IntPtr self, IntPtr visitor)
        {
        }

        internal static void NativeGetText(object function, IntPtr self, IntPtr visitor)
        {
        }

        internal static void NativeLoadRequest(object function, IntPtr self, IntPtr request)
        {
        }

        /// <summary>
        /// A string crosses as a pointer plus a separate length, so each text argument takes two
        /// parameters.
        /// </summary>
        internal static void NativeLoadUrl(object function, IntPtr self, IntPtr url_str, int url_length)
        {
        }

        /// <summary>
        /// The two pointer and length pairs keep the order of LoadString: the page text first, then
        /// the url.
        /// </summary>
        internal static void NativeLoadString(object function, IntPtr self, IntPtr string_val_str, int string_val_length, IntPtr url_str, int url_length)
        {
        }

        /// <summary>
        /// Parameters follow the order of ExecuteJavaScript: the code, then the script url, each as
        /// a pointer and length, then the start line as a plain int.
        /// </summary>
        internal static void NativeExecuteJavaScript(object function, IntPtr self, IntPtr code_str, int code_length, IntPtr script_url_str, int script_url_length, int start_line)
        {
        }

        internal static void NativeVisitDom(object function, IntPtr self)
        {
        }
    }
}
