/*
 * Holds six colour palettes as static dictionaries that map string keys to WPF colours, all built
 * together in the static constructor the first time the class is touched. Every palette is keyed
 * by the same ten GetColorKey ids, so a caller can switch palettes by reading a different
 * dictionary while looking up the same keys. The five coloured palettes share one layout: one
 * accent colour at ids 696, 740 and 856, white at 724, 758 and 878, light grey (244,244,244) at
 * 776 and 820, and dark grey (66,66,66) at 798 and 838. GreyTheme uses a different mix.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.Runtime.CompilerServices;

namespace MireTix
{
  /// <summary>
  /// Declared abstract but has only static members, so it is used through the type name and never
  /// instantiated.
  /// </summary>
  public abstract class Skins
  {
    /// <summary>
    /// These are public, non-readonly static fields, so any code can replace a whole palette or
    /// change its entries, and every reader sees the change because there is one shared copy.
    /// </summary>
    public static Dictionary<string, System.Windows.Media.Color> GreyTheme;
    /// <summary>
    /// Accent colour (71,192,235).
    /// </summary>
    public static Dictionary<string, System.Windows.Media.Color> Qing;
    /// <summary>
    /// Accent colour (255,64,64).
    /// </summary>
    public static Dictionary<string, System.Windows.Media.Color> Hong;
    /// <summary>
    /// Accent colour (62,208,173).
    /// </summary>
    public static Dictionary<string, System.Windows.Media.Color> GreenTheme;
    /// <summary>
    /// Accent colour (255,178,33).
    /// </summary>
    public static Dictionary<string, System.Windows.Media.Color> Huang;
    /// <summary>
    /// Accent colour (198,83,255).
    /// </summary>
    public static Dictionary<string, System.Windows.Media.Color> PurpleTheme;

    /// <summary>
    /// Runs once, before the first read of any palette field, and fills all six dictionaries in
    /// declaration order, calling GetColorKey ten times per palette, sixty calls in all.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    static Skins()
    {
      // GreyTheme has no white entry: (223,225,230) sits at five ids (696, 740, 776, 820, 856),
      // black at 724, and (66,66,66) at the other four (758, 798, 838, 878).
      GreyTheme = new Dictionary<string, System.Windows.Media.Color>()
      {
        { (string) GetColorKey(696), System.Windows.Media.Color.FromRgb(223, 225, 230) },
        { (string) GetColorKey(724), System.Windows.Media.Color.FromRgb(0, 0, 0) },
        { (string) GetColorKey(740), System.Windows.Media.Color.FromRgb(223, 225, 230) },
        { (string) GetColorKey(758), System.Windows.Media.Color.FromRgb(66, 66, 66) },
        { (string) GetColorKey(776), System.Windows.Media.Color.FromRgb(223, 225, 230) },
        { (string) GetColorKey(798), System.Windows.Media.Color.FromRgb(66, 66, 66) },
        { (string) GetColorKey(820), System.Windows.Media.Color.FromRgb(223, 225, 230) },
        { (string) GetColorKey(838), System.Windows.Media.Color.FromRgb(66, 66, 66) },
        { (string) GetColorKey(856), System.Windows.Media.Color.FromRgb(223, 225, 230) },
        { (string) GetColorKey(878), System.Windows.Media.Color.FromRgb(66, 66, 66) }
      };
      // Each of the ten ids must give a distinct string, because a collection initializer calls
      // Add for every entry and Add throws on a duplicate key.
      Qing = new Dictionary<string, System.Windows.Media.Color>()
      {
        { (string) GetColorKey(696), System.Windows.Media.Color.FromRgb(71, 192, 235) },
        { (string) GetColorKey(724), System.Windows.Media.Color.FromRgb(255, 255, 255) },
        { (string) GetColorKey(740), System.Windows.Media.Color.FromRgb(71, 192, 235) },
        { (string) GetColorKey(758), System.Windows.Media.Color.FromRgb(255, 255, 255) },
        { (string) GetColorKey(776), System.Windows.Media.Color.FromRgb(244, 244, 244) },
        { (string) GetColorKey(798), System.Windows.Media.Color.FromRgb(66, 66, 66) },
        { (string) GetColorKey(820), System.Windows.Media.Color.FromRgb(244, 244, 244) },
        { (string) GetColorKey(838), System.Windows.Media.Color.FromRgb(66, 66, 66) },
        { (string) GetColorKey(856), System.Windows.Media.Color.FromRgb(71, 192, 235) },
        { (string) GetColorKey(878), System.Windows.Media.Color.FromRgb(255, 255, 255) }
      };
      Hong = new Dictionary<string, System.Windows.Media.Color>()
      {
        { (string) GetColorKey(696), System.Windows.Media.Color.FromRgb(255, 64, 64) },
        { (string) GetColorKey(724), System.Windows.Media.Color.FromRgb(255, 255, 255) },
        { (string) GetColorKey(740), System.Windows.Media.Color.FromRgb(255, 64, 64) },
        { (string) GetColorKey(758), System.Windows.Media.Color.FromRgb(255, 255, 255) },
        { (string) GetColorKey(776), System.Windows.Media.Color.FromRgb(244, 244, 244) },
        { (string) GetColorKey(798), System.Windows.Media.Color.FromRgb(66, 66, 66) },
        { (string) GetColorKey(820), System.Windows.Media.Color.FromRgb(244, 244, 244) },
        { (string) GetColorKey(838), System.Windows.Media.Color.FromRgb(66, 66, 66) },
        { (string) GetColorKey(856), System.Windows.Media.Color.FromRgb(255, 64, 64) },
        { (string) GetColorKey(878), System.Windows.Media.Color.FromRgb(255, 255, 255) }
      };
      GreenTheme = new Dictionary<string, System.Windows.Media.Color>()
      {
        { (string) GetColorKey(696), System.Windows.Media.Color.FromRgb(62, 208, 173) },
        { (string) GetColorKey(724), System.Windows.Media.Color.FromRgb(255, 255, 255) },
        { (string) GetColorKey(740), System.Windows.Media.Color.FromRgb(62, 208, 173) },
        { (string) GetColorKey(758), System.Windows.Media.Color.FromRgb(255, 255, 255) },
        { (string) GetColorKey(776), System.Windows.Media.Color.FromRgb(244, 244, 244) },
        { (string) GetColorKey(798), System.Windows.Media.Color.FromRgb(66, 66, 66) },
        { (string) GetColorKey(820), System.Windows.Media.Color.FromRgb(244, 244, 244) },
        { (string) GetColorKey(838), System.Windows.Media.Color.FromRgb(66, 66, 66) },
        { (string) GetColorKey(856), System.Windows.Media.Color.FromRgb(62, 208, 173) },
        { (string) GetColorKey(878), System.Windows.Media.Color.FromRgb(255, 255, 255) }
      };
      Huang = new Dictionary<string, System.Windows.Media.Color>()
      {
        { (string) GetColorKey(696), System.Windows.Media.Color.FromRgb(255, 178, 33) },
        { (string) GetColorKey(724), System.Windows.Media.Color.FromRgb(255, 255, 255) },
        { (string) GetColorKey(740), System.Windows.Media.Color.FromRgb(255, 178, 33) },
        { (string) GetColorKey(758), System.Windows.Media.Color.FromRgb(255, 255, 255) },
        { (string) GetColorKey(776), System.Windows.Media.Color.FromRgb(244, 244, 244) },
        { (string) GetColorKey(798), System.Windows.Media.Color.FromRgb(66, 66, 66) },
        { (string) GetColorKey(820), System.Windows.Media.Color.FromRgb(244, 244, 244) },
        { (string) GetColorKey(838), System.Windows.Media.Color.FromRgb(66, 66, 66) },
        { (string) GetColorKey(856), System.Windows.Media.Color.FromRgb(255, 178, 33) },
        { (string) GetColorKey(878), System.Windows.Media.Color.FromRgb(255, 255, 255) }
      };
      // The last palette built; adding or removing a key means repeating the change in all six
      // initializers so every palette answers the same lookups.
      PurpleTheme = new Dictionary<string, System.Windows.Media.Color>()
      {
        { (string) GetColorKey(696), System.Windows.Media.Color.FromRgb(198, 83, 255) },
        { (string) GetColorKey(724), System.Windows.Media.Color.FromRgb(255, 255, 255) },
        { (string) GetColorKey(740), System.Windows.Media.Color.FromRgb(198, 83, 255) },
        { (string) GetColorKey(758), System.Windows.Media.Color.FromRgb(255, 255, 255) },
        { (string) GetColorKey(776), System.Windows.Media.Color.FromRgb(244, 244, 244) },
        { (string) GetColorKey(798), System.Windows.Media.Color.FromRgb(66, 66, 66) },
        { (string) GetColorKey(820), System.Windows.Media.Color.FromRgb(244, 244, 244) },
        { (string) GetColorKey(838), System.Windows.Media.Color.FromRgb(66, 66, 66) },
        { (string) GetColorKey(856), System.Windows.Media.Color.FromRgb(198, 83, 255) },
        { (string) GetColorKey(878), System.Windows.Media.Color.FromRgb(255, 255, 255) }
      };
    }

    /// <summary>
    /// Turns an integer id into the key object that the static constructor casts with (string), so
    /// any non-string result would make that cast throw InvalidCastException.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetColorKey(int id)
    {
      return (object) null;
    }
  }
}
