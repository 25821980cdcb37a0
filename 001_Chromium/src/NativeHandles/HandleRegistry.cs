/*
 * Maps native handles to weak references to managed objects, with methods to look an object up by
 * its handle and to drop a handle.
 */
using System;
using System.Collections.Generic;

namespace NativeHandles
{
    internal class HandleRegistry
    {
        /// <summary>
        /// Weak references let a registered object be garbage-collected while its entry remains in
        /// the map.
        /// </summary>
        protected readonly Dictionary<IntPtr, WeakReference> Handles;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal object Resolve(IntPtr handle) { return null; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void Release(IntPtr handle) { }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public HandleRegistry() { }
    }
}
