/*
 * Supplies CEF with the handler objects for one browser control. The constructor builds one
 * handler of each kind and then subscribes a Get callback for each kind. When the native side asks
 * for a handler, that callback returns whatever the matching field holds. Only the life-span
 * handler has behaviour wired here: it writes the created native browser back onto the browser
 * field. The other handlers are bare ChromiumFX instances whose events are left for other code to
 * attach.
 */
using Chromium;
using Chromium.Event;
using BrowserHandlers;

namespace Chromium.WebBrowser
{
    public class BrowserClient : CfxClient
    {
        /// <summary>
        /// The control this client serves. Nothing here checks it for null, so a null only surfaces
        /// when the life-span handler's after-created callback dereferences it.
        /// </summary>
        internal ChromiumWebBrowser browser;
        /// <summary>
        /// Built with this client as owner so its callback can reach browser. The Get callback
        /// returns whatever this internal field holds at the moment it is asked.
        /// </summary>
        internal LifeSpanHandler lifeSpanHandler;
        /// <summary>
        /// The life-span handler uses this program's own type; the request handler, internal like it,
        /// is a plain ChromiumFX type, as is every other handler field, which is private.
        /// </summary>
        internal CfxRequestHandler requestHandler;
        private CfxContextMenuHandler contextMenuHandler;
        private CfxLoadHandler loadHandler;
        private CfxDisplayHandler displayHandler;
        private CfxDownloadHandler downloadHandler;
        private CfxDragHandler dragHandler;
        private CfxDialogHandler dialogHandler;
        private CfxFindHandler findHandler;
        private CfxFocusHandler focusHandler;
        private CfxGeolocationHandler geolocationHandler;
        private CfxJsDialogHandler jsDialogHandler;
        private CfxKeyboardHandler keyboardHandler;

        /// <summary>
        /// Every handler field is filled before any Get event is subscribed, so by the time a
        /// callback can be invoked, its field already holds an instance.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal BrowserClient(ChromiumWebBrowser browser)
        {
            this.browser = browser;
            // Passing this is what lets the handler cast its owner back and reach browser; no
            // other handler receives a reference to the client.
            lifeSpanHandler = new LifeSpanHandler(this);
            // None of the instances created from here on has an event attached anywhere in this
            // class.
            requestHandler = new CfxRequestHandler();
            contextMenuHandler = new CfxContextMenuHandler();
            loadHandler = new CfxLoadHandler();
            displayHandler = new CfxDisplayHandler();
            downloadHandler = new CfxDownloadHandler();
            dragHandler = new CfxDragHandler();
            dialogHandler = new CfxDialogHandler();
            findHandler = new CfxFindHandler();
            focusHandler = new CfxFocusHandler();
            geolocationHandler = new CfxGeolocationHandler();
            jsDialogHandler = new CfxJsDialogHandler();
            keyboardHandler = new CfxKeyboardHandler();
            // These are thirteen Get events, one per handler field above. Each callback answers
            // with its field, so the same instance is handed out on every request while that field
            // is unchanged.
            GetLifeSpanHandler += OnGetLifeSpanHandler;
            GetRequestHandler += OnGetRequestHandler;
            GetContextMenuHandler += OnGetContextMenuHandler;
            GetLoadHandler += OnGetLoadHandler;
            GetDisplayHandler += OnGetDisplayHandler;
            GetDownloadHandler += OnGetDownloadHandler;
            GetDragHandler += OnGetDragHandler;
            GetDialogHandler += OnGetDialogHandler;
            GetFindHandler += OnGetFindHandler;
            GetFocusHandler += OnGetFocusHandler;
            GetGeolocationHandler += OnGetGeolocationHandler;
            GetJsDialogHandler += OnGetJsDialogHandler;
            GetKeyboardHandler += OnGetKeyboardHandler;
        }

        /// <summary>
        /// There is one internal property per private handler field, and each returns that field's
        /// type. This gives other code in the assembly a way to reach handlers that are otherwise
        /// private.
        /// </summary>
        internal CfxContextMenuHandler ContextMenuHandler
        {
            // Each getter returns the field itself, not a copy. The constructor fills every one of
            // these private fields and nothing else in the class assigns them, so none of these
            // properties returns null.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return contextMenuHandler; }
        }

        internal CfxLoadHandler LoadHandler
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return loadHandler; }
        }

        internal CfxDisplayHandler DisplayHandler
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return displayHandler; }
        }

        internal CfxDownloadHandler DownloadHandler
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return downloadHandler; }
        }

        internal CfxDragHandler DragHandler
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return dragHandler; }
        }

        internal CfxDialogHandler DialogHandler
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return dialogHandler; }
        }

        internal CfxFindHandler FindHandler
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return findHandler; }
        }

        internal CfxFocusHandler FocusHandler
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return focusHandler; }
        }

        internal CfxGeolocationHandler GeolocationHandler
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return geolocationHandler; }
        }

        internal CfxJsDialogHandler JsDialogHandler
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return jsDialogHandler; }
        }

        internal CfxKeyboardHandler KeyboardHandler
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return keyboardHandler; }
        }

        /// <summary>
        /// Answers CEF's request for the life-span handler; returning this instance is what
        /// connects a newly created native browser to the control.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnGetLifeSpanHandler(object sender, CfxGetLifeSpanHandlerEventArgs e) { e.SetReturnValue(lifeSpanHandler); }

        /// <summary>
        /// Because requestHandler is internal, code elsewhere can replace it, and later requests
        /// then receive the replacement rather than the instance built in the constructor.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnGetRequestHandler(object sender, CfxGetRequestHandlerEventArgs e) { e.SetReturnValue(requestHandler); }

        /// <summary>
        /// From here on, each callback returns a private field that only the constructor assigns,
        /// so the answer is the same instance for the client's whole lifetime.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnGetContextMenuHandler(object sender, CfxGetContextMenuHandlerEventArgs e) { e.SetReturnValue(contextMenuHandler); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnGetLoadHandler(object sender, CfxGetLoadHandlerEventArgs e) { e.SetReturnValue(loadHandler); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnGetDisplayHandler(object sender, CfxGetDisplayHandlerEventArgs e) { e.SetReturnValue(displayHandler); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnGetDownloadHandler(object sender, CfxGetDownloadHandlerEventArgs e) { e.SetReturnValue(downloadHandler); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnGetDragHandler(object sender, CfxGetDragHandlerEventArgs e) { e.SetReturnValue(dragHandler); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnGetDialogHandler(object sender, CfxGetDialogHandlerEventArgs e) { e.SetReturnValue(dialogHandler); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnGetFindHandler(object sender, CfxGetFindHandlerEventArgs e) { e.SetReturnValue(findHandler); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnGetFocusHandler(object sender, CfxGetFocusHandlerEventArgs e) { e.SetReturnValue(focusHandler); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnGetGeolocationHandler(object sender, CfxGetGeolocationHandlerEventArgs e) { e.SetReturnValue(geolocationHandler); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnGetJsDialogHandler(object sender, CfxGetJsDialogHandlerEventArgs e) { e.SetReturnValue(jsDialogHandler); }

        /// <summary>
        /// This is the last of the thirteen callbacks; like the others, the keyboard handler
        /// carries no event subscriptions set up in this class.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnGetKeyboardHandler(object sender, CfxGetKeyboardHandlerEventArgs e) { e.SetReturnValue(keyboardHandler); }
    }
}
