/*
 * Builds on the handle registry, inheriting its protected handle map, and adds an internal entry
 * point that takes a ChromiumFX CfxBase object, plus a private Collect step.
 */
namespace NativeInterop
{
    internal class NativeBridge : NativeHandles.HandleRegistry
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal NativeBridge() { }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void AttachBase(Chromium.CfxBase value) { }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Collect() { }
    }
}
