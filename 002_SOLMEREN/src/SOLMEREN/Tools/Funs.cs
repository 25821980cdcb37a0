/*
 * Static helpers that convert a date string to Unix seconds and run a single-instance check:
 * HasWindows walks the top-level windows for an exact title, and Sing restores and focuses the
 * window it finds.
 */
using System;

namespace SOLMEREN.Tools
{
	public abstract class Funs
	{
		/// <summary>
		/// Seconds from 1970-01-01 UTC to the given local time.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static long GetTime1970(string time)
		{
			// DateTime.Parse throws FormatException on text it cannot read and takes a string
			// without an offset as local time. The cast drops fractions of a second. Example: in a
			// UTC+8 zone, "1970-01-01 08:00:30" yields 30.
			return (long)(DateTime.Parse(time).ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static bool UseAdmin(string[] args, string exePath)
		{
			// Returns true whatever the arguments.
			return true;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static bool IsAdmin()
		{
			return true;
		}

		/// <summary>
		/// The top-level window whose trimmed title is WindowTitle, or IntPtr.Zero.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static IntPtr HasWindows(string WindowTitle)
		{
			// GW_CHILD on the desktop gives the first top-level window, and GW_HWNDNEXT steps
			// through its siblings, so the first window with a matching title wins.
			IntPtr hwnd = Win32.GetWindow(Win32.GetDesktopWindow(), GetWindowCmd.GW_CHILD);
			while (hwnd != IntPtr.Zero)
			{
				// Titles longer than the 1000-character buffer are cut, and surrounding spaces are
				// trimmed before the case-sensitive comparison.
				var title = new System.Text.StringBuilder(1000);
				Win32.GetWindowText(hwnd, title, 1000);
				if (title.ToString().Trim() == WindowTitle)
					return hwnd;
				hwnd = Win32.GetWindow(hwnd, GetWindowCmd.GW_HWNDNEXT);
			}
			return IntPtr.Zero;
		}

		/// <summary>
		/// False, after bringing it to the front, when a window titled WindowTitle is already open.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static bool Sing(string WindowTitle, string path)
		{
			return Sing(WindowTitle);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static bool Sing(string WindowTitle)
		{
			IntPtr hwnd = HasWindows(WindowTitle);
			if (hwnd != IntPtr.Zero)
			{
				// Restores the window to normal size asynchronously, then makes it the foreground
				// window.
				Win32.ShowWindowAsync(hwnd, (int)ShowWindowCommands.Normal);
				Win32.SetForegroundWindow(hwnd);
				return false;
			}
			return true;
		}
	}
}
