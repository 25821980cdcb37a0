using System;

namespace SOLMEREN.Tools
{
	public abstract class Funs
	{
		/// <summary>
		/// Returns 0 for any input, including null.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static long GetTime1970(string time)
		{
			return 0L;
		}

		/// <summary>
		/// Always returns true, whatever args and exePath are.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static bool UseAdmin(string[] args, string exePath)
		{
			return true;
		}

		/// <summary>
		/// Always reports true.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static bool IsAdmin()
		{
			return true;
		}

		/// <summary>
		/// Always returns IntPtr.Zero, whatever the title.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static IntPtr HasWindows(string WindowTitle)
		{
			return IntPtr.Zero;
		}

		/// <summary>
		/// Always returns true, as does the single-argument overload.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static bool Sing(string WindowTitle, string path)
		{
			return true;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static bool Sing(string WindowTitle)
		{
			return true;
		}
	}
}
