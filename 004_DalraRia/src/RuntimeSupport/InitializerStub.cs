/*
 * Makes two static calls on CGgp4iVSoa0ApVxwle.TjnGwDBfKhJYY8pCBO when the type is first
 * initialized, and repeats the second call through EnsureInitialized, which the constructor also
 * calls. instance is private and never assigned, so GetInstance always returns null and
 * IsInstanceMissing always returns true.
 */
using System.Runtime.CompilerServices;

namespace RuntimeSupport
{
internal class InitializerStub
{
	private static bool initialized;

	private static object instance;

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void Noop()
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public InitializerStub()
	{
		EnsureInitialized();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	static InitializerStub()
	{
		// WfYsDsDpaA is called before yKrstT9aSX, and this pair runs only once per application
		// domain.
		CGgp4iVSoa0ApVxwle.TjnGwDBfKhJYY8pCBO.WfYsDsDpaA();
		CGgp4iVSoa0ApVxwle.TjnGwDBfKhJYY8pCBO.yKrstT9aSX();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void EnsureInitialized()
	{
		CGgp4iVSoa0ApVxwle.TjnGwDBfKhJYY8pCBO.yKrstT9aSX();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static bool IsInstanceMissing()
	{
		return instance == null;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static InitializerStub GetInstance()
	{
		return (InitializerStub)instance;
	}
}
}
