/*
 * Declares user32 and kernel32 imports for finding windows, reading their text, and bringing them
 * to the front, along with the command values they take. Win32 and NativeMethod both import
 * ShowWindowAsync and SetForegroundWindow with the same signatures, so callers may use either.
 * Win32DllWrap loads a control file, calls its DllRegisterServer export, and then unloads it.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace SOLMEREN.Tools
{
    /// <summary>
    /// GetWindow relations; both the short and the GW_ names are used by callers.
    /// </summary>
    public enum GetWindowCmd : uint
    {
        /// <summary>
        /// Each pair shares one value, so the two spellings are interchangeable.
        /// </summary>
        GW_HWNDFIRST = 0, HWNDFIRST = 0,
        GW_HWNDLAST = 1, HWNDLAST = 1,
        GW_HWNDNEXT = 2, HWNDNEXT = 2,
        GW_HWNDPREV = 3, HWNDPREV = 3,
        GW_OWNER = 4, OWNER = 4,
        GW_CHILD = 5, CHILD = 5,
    }

    public enum ShowWindowCommands
    {
        /// <summary>
        /// These match the Win32 show commands; ShowWindow and ShowWindowAsync take an int, so
        /// callers cast to it.
        /// </summary>
        Hide = 0, Normal = 1, ShowMinimized = 2, Maximize = 3, ShowNoActivate = 4, Show = 5,
        Minimize = 6, ShowMinNoActive = 7, ShowNA = 8, Restore = 9, ShowDefault = 10, ForceMinimize = 11,
    }

    public abstract class Win32
    {
        [DllImport("user32.dll")]
        public static extern IntPtr GetDesktopWindow();

        [DllImport("user32.dll")]
        public static extern IntPtr GetWindow(IntPtr hWnd, GetWindowCmd uCmd);

        /// <summary>
        /// Returns the count of characters copied; the StringBuilder needs a capacity of at least
        /// nMaxCount.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int GetWindowText(IntPtr hWnd, StringBuilder lpString, int nMaxCount);

        [DllImport("user32.dll")]
        public static extern bool ShowWindowAsync(IntPtr hWnd, int nCmdShow);

        [DllImport("user32.dll")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);
    }

    public static class NativeMethod
    {
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        /// <summary>
        /// Passing IntPtr.Zero returns only the thread id and skips the process id.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern uint GetWindowThreadProcessId(IntPtr hWnd, IntPtr lpdwProcessId);

        [DllImport("user32.dll")]
        public static extern IntPtr GetForegroundWindow();

        /// <summary>
        /// A nonzero fAttach joins the two threads' input queues, and zero separates them again.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool AttachThreadInput(uint idAttach, uint idAttachTo, int fAttach);

        [DllImport("user32.dll")]
        public static extern bool IsWindowVisible(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern bool IsIconic(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern bool ShowWindowAsync(IntPtr hWnd, int nCmdShow);

        [DllImport("user32.dll")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);
    }

    /// <summary>
    /// Registers an ActiveX control file, as regsvr32 does, by calling its DllRegisterServer.
    /// </summary>
    public static class Win32DllWrap
    {
        private delegate int DllRegisterServer();

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern IntPtr LoadLibrary(string lpFileName);

        [DllImport("kernel32.dll", CharSet = CharSet.Ansi)]
        private static extern IntPtr GetProcAddress(IntPtr hModule, string lpProcName);

        [DllImport("kernel32.dll")]
        private static extern bool FreeLibrary(IntPtr hModule);

        public static bool Registe(string ocxPath)
        {
            // A path that fails to load returns false before anything is freed.
            IntPtr module = LoadLibrary(ocxPath);
            if (module == IntPtr.Zero)
                return false;
            try
            {
                IntPtr proc = GetProcAddress(module, "DllRegisterServer");
                // True only when the export exists and returns 0, the success code; a missing
                // export gives false.
                return proc != IntPtr.Zero
                    && Marshal.GetDelegateForFunctionPointer<DllRegisterServer>(proc)() == 0;
            }
            finally
            {
                // The module is released even when the registration call throws.
                FreeLibrary(module);
            }
        }
    }
}
