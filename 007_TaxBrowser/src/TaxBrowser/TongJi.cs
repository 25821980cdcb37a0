/*
 * Groups static entry points that callers use without an instance. Five of them take no arguments,
 * Request takes a URL string, and the class keeps no state of its own.
 */
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;

namespace TaxBrowser
{
	public class TongJi
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void BaoXiang()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Flush()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Reset()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Track()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void BeiFeng()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Request(string url)
		{
		}
	}
}
