/*
 * Declares P/Invoke signatures for user32 and kernel32 calls covering monitor lookup, window
 * messages, global atoms and hotkey registration, plus the structs they marshal. MonitorInfoEx is
 * a sequential class, so it is passed by reference, and its cbSize must hold the structure's size
 * before GetMonitorInfo is called.
 */
using System;
using System.Runtime.InteropServices;

namespace Win32Interop;

internal class WindowNative
{
	[Flags]
	public enum HotKeyModifiers
	{
		None = 0x0,
		/// <summary>
		/// Matches the Win32 MOD_CONTROL flag value for RegisterHotKey.
		/// </summary>
		Ctrl = 0x2
	}

	public struct ScreenPoint
	{
		public int x;

		public int y;

		public ScreenPoint(int x, int y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct ScreenRect
	{
		public int Left;

		public int Top;

		public int Right;

		public int Bottom;
	}

	[StructLayout(LayoutKind.Sequential)]
	public class MonitorInfoEx
	{
		public int cbSize;

		public ScreenRect monitorRect;

		public ScreenRect workRect;

		public int flags;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
		public char[] deviceName;
	}

	public struct PointOutline
	{
		public ScreenPoint Vertex1;

		public ScreenPoint Vertex2;

		public ScreenPoint Vertex3;

		public ScreenPoint Vertex4;

		public ScreenPoint Vertex5;
	}

	[DllImport("user32.dll")]
	public static extern IntPtr MonitorFromWindow(IntPtr hwnd, int dwFlags);

	[DllImport("user32.dll")]
	public static extern bool GetMonitorInfo(HandleRef hmonitor, [In][Out] MonitorInfoEx monitorInfo);

	[DllImport("user32.dll")]
	public static extern int SendMessage(nint hWnd, int Msg, int wParam, int lParam);

	/// <summary>
	/// Returns zero on failure, and SetLastError lets Marshal.GetLastWin32Error report why.
	/// </summary>
	[DllImport("kernel32", SetLastError = true)]
	public static extern short GlobalAddAtom(string lpString);

	[DllImport("kernel32", SetLastError = true)]
	public static extern short GlobalDeleteAtom(short nAtom);

	/// <summary>
	/// The last argument is the virtual-key code. Each registration is undone by UnregisterHotKey
	/// with the same handle and id.
	/// </summary>
	[DllImport("user32.dll", SetLastError = true)]
	public static extern bool RegisterHotKey(nint nIndex, int id, HotKeyModifiers newStyle, int hT);

	[DllImport("user32.dll", SetLastError = true)]
	public static extern bool UnregisterHotKey(nint nIndex, int id);
}
