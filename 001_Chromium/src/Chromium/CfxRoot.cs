/*
 * Declares two types: CfxRect, a sealed rectangle type with X, Y, Width and Height, and
 * CfxRenderHandler, which pairs eleven public events with eleven static callback slots and eleven
 * per-instance handler fields. Each static constructor first runs
 * Bootstrap.Bootstrapper.Initialize and then a fixed chain of static hooks, so that setup precedes
 * any other use of the type. In the bodies shown, property getters, native entry points and
 * factories return zero, null, true or a default struct. Setters, event accessors and registration
 * hooks leave all state unchanged. Callers that cross into native code therefore always get
 * deterministic defaults back.
 */
using System;
using system = global::System;
using System.Runtime.InteropServices;
using int32 = global::System.Int32;
using FieldInfo = global::System.Reflection.FieldInfo;
using BindingFlags = global::System.Reflection.BindingFlags;
using OperatingSystem = global::System.OperatingSystem;
using MethodImpl = global::System.Runtime.CompilerServices.MethodImplAttribute;
using MethodImplOptions = global::System.Runtime.CompilerServices.MethodImplOptions;
using CallingConvention = global::System.Runtime.InteropServices.CallingConvention;
using System.Security;
using System.Diagnostics.CodeAnalysis;
using CfxBase = Chromium.CfxBase;

namespace Chromium
{
    using Chromium.Event;

    #region Start public class CfxRect : CfxStructure
    /// <summary>
    /// Rectangle value carried between managed code and native pointers; its four integer
    /// properties are the only public surface.
    /// </summary>
    public sealed class CfxRect
        : CfxStructure
    {
        /// <summary>
        /// The static constructor does not assign this slot, so it reads null until some code sets
        /// it.
        /// </summary>
        internal static CfxRect defaultInstance;

        /// <summary>
        /// Runs once per AppDomain, before the first static member access or instance creation,
        /// calling Initialize first and then ResetState, FlushPending and ProcessQueue in that
        /// order; NoInlining here and on every member keeps each one a real call frame.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static CfxRect()
        {
            Bootstrap.Bootstrapper.Initialize();
            ResetState();
            FlushPending();
            ProcessQueue();
        }

        /// <summary>
        /// Returns null for any pointer, including zero, so callers must null-check the result
        /// before reading its coordinates.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static CfxRect FromNative(nint nativePtr)
        {
            return default(CfxRect);
        }

        /// <summary>
        /// Gives the same result as FromNative: null for every pointer value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static CfxRect FromNativeRef(nint nativePtr)
        {
            return default(CfxRect);
        }

        /// <summary>
        /// The getter returns 0 and the setter drops its value, so after X = 10 a read of X still
        /// gives 0.
        /// </summary>
        public int X
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(int);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public int Y
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(int);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public int Width
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(int);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        /// <summary>
        /// Height behaves like the other three properties: after Width = 800 and Height = 600, both
        /// still read 0, so any area computed from them is 0.
        /// </summary>
        public int Height
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(int);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        /// <summary>
        /// This hook and the next two have empty bodies; their only role is their fixed place in
        /// the static constructor's call sequence.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ResetState()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void FlushPending()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ProcessQueue()
        {
        }

        /// <summary>
        /// Takes no input and returns true on every call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsValid()
        {
            return true;
        }

        /// <summary>
        /// Despite returning a CfxRect, it gives null, since default of a reference type is null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static CfxRect CreateEmpty()
        {
            return default(CfxRect);
        }

        /// <summary>
        /// Returns true for any pair, so (1, 2) and (5, 5) give the same answer.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsSameHandle(nint first, nint second)
        {
            return true;
        }

        /// <summary>
        /// These three setters ignore owner, self and the value passed, so nothing is written
        /// through the pointer.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetNativeY(object owner, nint self, int y)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetNativeWidth(object owner, nint self, int width)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetNativeHeight(object owner, nint self, int height)
        {
        }
    }
    #endregion

    #region Start public class CfxRenderHandler : CfxBase
    public partial class CfxRenderHandler
        : CfxBase
    {
        /// <summary>
        /// Lock object shared by all instances; it is created inside the static constructor, after
        /// BindHandlers and RegisterHandlers.
        /// </summary>
        private static object syncRoot;

        /// <summary>
        /// Each callback kind has a delegate field next to an nint field, giving eleven pairs that
        /// match the eleven events below; the static constructor leaves every pair at null and
        /// zero.
        /// </summary>
        private static CfxRenderHandler.RootScreenRectCallback rootScreenRectCallback;
        private static nint rootScreenRectCallbackPtr;
        private static CfxRenderHandler.ViewRectCallback viewRectCallback;
        private static nint viewRectCallbackPtr;
        private static CfxRenderHandler.ScreenPointCallback screenPointCallback;
        private static nint screenPointCallbackPtr;
        private static CfxRenderHandler.ScreenInfoCallback screenInfoCallback;
        private static nint screenInfoCallbackPtr;
        private static CfxRenderHandler.PopupShowCallback popupShowCallback;
        private static nint popupShowCallbackPtr;
        private static CfxRenderHandler.PopupSizeCallback popupSizeCallback;
        private static nint popupSizeCallbackPtr;
        private static CfxRenderHandler.PaintCallback paintCallback;
        private static nint paintCallbackPtr;
        private static CfxRenderHandler.CursorChangeCallback cursorChangeCallback;
        private static nint cursorChangeCallbackPtr;
        private static CfxRenderHandler.StartDraggingCallback startDraggingCallback;
        private static nint startDraggingCallbackPtr;
        private static CfxRenderHandler.UpdateDragCursorCallback updateDragCursorCallback;
        private static nint updateDragCursorCallbackPtr;
        private static CfxRenderHandler.ScrollOffsetChangedCallback scrollOffsetChangedCallback;
        private static nint scrollOffsetChangedCallbackPtr;

        /// <summary>
        /// Per-instance handler fields, one per event; the event accessors shown do not read or
        /// write them.
        /// </summary>
        private CfxGetRootScreenRectEventHandler getRootScreenRectHandler;
        private CfxGetViewRectEventHandler getViewRectHandler;
        private CfxGetScreenPointEventHandler getScreenPointHandler;
        private CfxGetScreenInfoEventHandler getScreenInfoHandler;
        private CfxOnPopupShowEventHandler onPopupShowHandler;
        private CfxOnPopupSizeEventHandler onPopupSizeHandler;
        private CfxOnPaintEventHandler onPaintHandler;
        private CfxOnCursorChangeEventHandler onCursorChangeHandler;
        private CfxStartDraggingEventHandler startDraggingHandler;
        private CfxUpdateDragCursorEventHandler updateDragCursorHandler;
        private CfxOnScrollOffsetChangedEventHandler onScrollOffsetChangedHandler;

        /// <summary>
        /// Static instance slot that the static constructor leaves null.
        /// </summary>
        internal static CfxRenderHandler Empty;

        /// <summary>
        /// The order matters: syncRoot is still null while BindHandlers and RegisterHandlers run,
        /// so code added to either must not lock on it. ClearHandlers runs last, when syncRoot
        /// already exists.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static CfxRenderHandler()
        {
            Bootstrap.Bootstrapper.Initialize();
            BindHandlers();
            RegisterHandlers();
            syncRoot = new object();
            ClearHandlers();
        }

        /// <summary>
        /// Returns null for every native pointer, so no wrapper is looked up or created.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static CfxRenderHandler FromNative(nint nativePtr)
        {
            return default(CfxRenderHandler);
        }

        /// <summary>
        /// C# requires every out parameter to be set before returning, so result is written as 0;
        /// browser and rect are not read.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void GetRootRectNative(nint self, out int result, nint browser, nint rect)
        {
            result = 0;
        }

        /// <summary>
        /// Like GetRootRectNative, it reports 0 through result and leaves rect untouched.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void GetViewRectNative(nint self, out int result, nint browser, nint rect)
        {
            result = 0;
        }

        /// <summary>
        /// Every out value is zeroed, so a call with viewX = 100 and viewY = 50 yields screenX = 0,
        /// screenY = 0 and result = 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void GetScreenInfoNative(nint self, out int result, nint browser, int viewX, int viewY, out int screenX, out int screenY)
        {
            result = 0;
            screenX = 0;
            screenY = 0;
        }

        /// <summary>
        /// Sets result to 0 without reading screenInfo, matching the other rectangle queries.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void GetRootScreenRectNative(nint self, out int result, nint browser, nint screenInfo)
        {
            result = 0;
        }

        /// <summary>
        /// The show flag is ignored, so 0 and 1 lead to the same outcome.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void OnPopupShowNative(nint self, nint browser, int show)
        {
        }

        /// <summary>
        /// Neither browser nor rect is read, so no drag begins here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void StartDraggingNative(nint self, nint browser, nint rect)
        {
        }

        /// <summary>
        /// No parameter is read: dirtyRectsCount, dirtyRects, buffer, width and height pass through
        /// unused, so no pixel data is copied.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void OnPaintNative(nint self, nint browser, int type, int dirtyRectsCount, nint dirtyRects, int dirtyRectsLength, nint buffer, int width, int height)
        {
        }

        /// <summary>
        /// The cursor handle, type and customCursorInfo are ignored.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void OnCursorChangeNative(nint self, nint browser, nint cursor, int type, nint customCursorInfo)
        {
        }

        /// <summary>
        /// Sets result to 0 whatever allowedOps, x and y are; a call with allowedOps = 3 at (20,
        /// 40) still yields 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void UpdateDragCursorNative(nint self, out int result, nint browser, nint dragData, int allowedOps, int x, int y)
        {
            result = 0;
        }

        /// <summary>
        /// The operation value is ignored.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void OnPopupSizeNative(nint self, nint browser, int operation)
        {
        }

        /// <summary>
        /// The x and y offsets are dropped without conversion or storage.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void OnScrollOffsetChangedNative(nint self, nint browser, double x, double y)
        {
        }

        /// <summary>
        /// This add/remove pair, like those of the ten events after it, drops the handler it is
        /// given, so subscribing or unsubscribing leaves the handler fields and callback slots as
        /// they were.
        /// </summary>
        public event CfxGetRootScreenRectEventHandler GetRootScreenRect
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
            }
        }

        public event CfxGetViewRectEventHandler GetViewRect
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
            }
        }

        public event CfxGetScreenPointEventHandler GetScreenPoint
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
            }
        }

        public event CfxGetScreenInfoEventHandler GetScreenInfo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
            }
        }

        public event CfxOnPopupShowEventHandler OnPopupShow
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
            }
        }

        public event CfxOnPopupSizeEventHandler OnPopupSize
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
            }
        }

        public event CfxOnPaintEventHandler OnPaint
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
            }
        }

        public event CfxOnCursorChangeEventHandler OnCursorChange
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
            }
        }

        public event CfxStartDraggingEventHandler StartDragging
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
            }
        }

        public event CfxUpdateDragCursorEventHandler UpdateDragCursor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
            }
        }

        public event CfxOnScrollOffsetChangedEventHandler OnScrollOffsetChanged
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
            }
        }

        /// <summary>
        /// Overrides the base disposal hook, but nativePtr is not read and nothing is released.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void DisposeNative(nint nativePtr)
        {
        }

        /// <summary>
        /// Runs second in the static constructor, before syncRoot exists.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void BindHandlers()
        {
        }

        /// <summary>
        /// Runs third in the static constructor, also before syncRoot exists.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RegisterHandlers()
        {
        }

        /// <summary>
        /// Runs last in the static constructor, once syncRoot is set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearHandlers()
        {
        }

        /// <summary>
        /// Takes no input and returns true on every call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsReady()
        {
            return true;
        }

        /// <summary>
        /// Returns null instead of a fresh instance, so Empty cannot be filled from this call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static CfxRenderHandler CreateEmpty()
        {
            return default(CfxRenderHandler);
        }

        /// <summary>
        /// Returns true for any two pointers, whether or not they are equal.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsSameNative(nint first, nint second)
        {
            return true;
        }

        /// <summary>
        /// Returns zero for any owner and pointer.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static nint GetNativePointer(object owner, nint nativePtr)
        {
            return default(nint);
        }

        /// <summary>
        /// Accepts every integer; -1, 0 and int.MaxValue all give true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsValidState(int state)
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AttachHandler(object target, object handler, object state)
        {
        }

        /// <summary>
        /// Returns 0 for any owner and pointer.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetNativeCount(object owner, nint nativePtr)
        {
            return default(int);
        }

        /// <summary>
        /// Returns an unallocated GCHandle: its IsAllocated is false, and reading its Target throws
        /// InvalidOperationException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static GCHandle GetGcHandle(nint nativePtr)
        {
            return default(GCHandle);
        }

        /// <summary>
        /// The registration hooks from here through SwapCallback take a target, a handler and a
        /// state object and change nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RegisterCallback(object target, object handler, object state)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void UnregisterCallback(object target, object handler, object state)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDelegate(object target, object handler, object state)
        {
        }

        /// <summary>
        /// The target is not read, so no handle is freed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ReleaseHandle(object target)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void BindCallbacks(object target, object handler, object state)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void UnbindCallbacks(object target, object handler, object state)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SwapCallback(object target, object handler, object state)
        {
        }

        /// <summary>
        /// Returns zero for any object, null included.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static nint GetNativeFromObject(object target)
        {
            return default(nint);
        }

        /// <summary>
        /// The index and callback pointer are ignored, so no native slot is written.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetNativeCallback(object owner, nint nativePtr, int index, nint callback)
        {
        }

        /// <summary>
        /// Returns null for every target and key.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FindCallback(object target, object key)
        {
            return null;
        }

        /// <summary>
        /// Nothing is disposed; the target is not read.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisposeObject(object target)
        {
        }

        /// <summary>
        /// Returns zero, the same as GetNativeFromObject.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static nint ToNativePointer(object target)
        {
            return default(nint);
        }

        /// <summary>
        /// Returns null for every target and key, the same as FindCallback.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ResolveObject(object target, object key)
        {
            return null;
        }
    }
    #endregion
}
