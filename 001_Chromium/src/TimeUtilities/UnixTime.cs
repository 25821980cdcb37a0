/*
 * Converts between DateTime values and unsigned counts of seconds from the Unix epoch. A static
 * field holds the epoch once the static constructor sets it. Because the counts are unsigned, they
 * cannot express earlier times.
 */
using System;

namespace TimeUtilities
{
    internal class UnixTime
    {
        private static DateTime epoch;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static DateTime FromUnixTime(ulong seconds) { return default(DateTime); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static ulong ToUnixTime(DateTime time) { return 0ul; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public UnixTime() { }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static UnixTime() 
        {
            // Kind is Unspecified, and DateTime subtraction ignores Kind, so no UTC or local
            // adjustment applies when other times are measured against this value.
            epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Unspecified); 
        }
    }
}
