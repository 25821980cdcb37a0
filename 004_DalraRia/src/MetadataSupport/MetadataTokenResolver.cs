/*
 * Turns integer metadata tokens into runtime type and field handles of the module this class is
 * declared in. The static constructor runs once, before any member is used, and caches that
 * module's handle in ModuleHandleValue, which both resolve methods read. instance is not assigned
 * anywhere in this class.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace MetadataSupport
{
internal class MetadataTokenResolver
{
	internal static ModuleHandle ModuleHandleValue;

	internal static object instance;

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static RuntimeTypeHandle ResolveTypeHandle(int token)
	{
		// A token that is not valid in this module's metadata throws ArgumentOutOfRangeException
		// rather than returning an empty handle.
		return ModuleHandleValue.GetRuntimeTypeHandleFromMetadataToken(token);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static RuntimeFieldHandle ResolveFieldHandle(int token)
	{
		return ModuleHandleValue.GetRuntimeFieldHandleFromMetadataToken(token);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public MetadataTokenResolver()
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	static MetadataTokenResolver()
	{
		// GetModules returns a Module array, cast here to object[] so that its first entry can be
		// taken; tokens then resolve only against that module.
		ModuleHandleValue = GetModuleHandle(((object[])GetModules(GetTypeFromHandle(typeof(MetadataTokenResolver).TypeHandle).Assembly))[0]);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static bool IsInstanceMissing()
	{
		return instance == null;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static MetadataTokenResolver GetInstance()
	{
		return (MetadataTokenResolver)instance;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static Type GetTypeFromHandle(RuntimeTypeHandle c)
	{
		return Type.GetTypeFromHandle(c);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static object GetModules(object c)
	{
		return ((Assembly)c).GetModules();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static ModuleHandle GetModuleHandle(object c)
	{
		return ((System.Reflection.Module)c).ModuleHandle;
	}
}
}
