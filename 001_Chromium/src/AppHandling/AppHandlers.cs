/*
 * Holds assembly-wide static state: two untyped objects and an initialization flag, all internal
 * so any code in the assembly can read or set them.
 */
using System.Windows.Forms;

namespace AppHandling
{
    internal class AppHandlers
    {
        internal static object SharedState;
        internal static object PendingState;
        internal static bool IsInitialized;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void Initialize() { }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public AppHandlers() { }
    }
}
