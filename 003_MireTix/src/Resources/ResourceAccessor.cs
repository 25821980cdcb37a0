using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;
using System.Runtime.CompilerServices;

namespace Resources
{
  [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
  [DebuggerNonUserCode]
  internal class ResourceAccessor
  {
    private static ResourceManager resourceMan;
    private static CultureInfo resourceCulture;

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal ResourceAccessor()
    {
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    internal static ResourceManager ResourceManager
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get
      {
        if (ReferenceEquals(resourceMan, null))
          resourceMan = new ResourceManager(typeof(ResourceAccessor));
        return resourceMan;
      }
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    internal static CultureInfo Culture
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get
      {
        return resourceCulture;
      }
      [MethodImpl(MethodImplOptions.NoInlining)] set
      {
        resourceCulture = value;
      }
    }

    internal static byte[] CwbbBytes
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get
      {
        return (byte[]) ResourceManager.GetObject("pldrsb_cwbb", resourceCulture);
      }
    }

    internal static byte[] ZzsBytes
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get
      {
        return (byte[]) ResourceManager.GetObject("pldrsb_zzs", resourceCulture);
      }
    }

    internal static byte[] DrBytes
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get
      {
        return (byte[]) ResourceManager.GetObject("qygl_dr", resourceCulture);
      }
    }
  }
}
