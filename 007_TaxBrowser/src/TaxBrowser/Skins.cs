/*
 * Holds six fixed color palettes as static dictionaries from string keys to WPF colors, filled
 * once by the static constructor before any member of Skins is first used. All six use the same
 * sixteen keys, each made by calling NativeHost.BuildConfigString with a numeric argument, so a
 * key that resolves in one palette resolves in every other. Five palettes share one layout in
 * which a single accent color fills four slots, while Hui uses its own mix of black, white and
 * grays. The fields are public and not readonly, so every reader shares the same instances and
 * sees any edit or reassignment.
 */
using System.Collections.Generic;
using System.Windows.Media;
using ModuleLoader;

namespace TaxBrowser;

/// <summary>
/// Abstract and without instance members, so it cannot be created directly and is used only through
/// its static palette fields. Reading an absent key through a dictionary's indexer throws
/// KeyNotFoundException, while TryGetValue returns false instead.
/// </summary>
public abstract class Skins
{
	/// <summary>
	/// Palette of black, white, dark gray (66,66,66) and light gray (223,225,230). Only the keys
	/// from 36140 and 36236 (white), from 4532, 32338, 36298 and 36360 (dark gray), and from 36252
	/// hold the same colors as in the other five palettes.
	/// </summary>
	public static Dictionary<string, Color> Hui;

	/// <summary>
	/// Accent (71,192,235) fills the keys from 36118, 36162, 12490 and 36316. White fills those
	/// from 36140, 36180, 36196, 36236 and 36338, and (244,244,244) fills those from 36214 and
	/// 36280.
	/// </summary>
	public static Dictionary<string, Color> Qing;

	/// <summary>
	/// Same layout as Qing, with (255,64,64) as the accent in its four slots.
	/// </summary>
	public static Dictionary<string, Color> Hong;

	/// <summary>
	/// Same layout as Qing, with accent (62,208,173).
	/// </summary>
	public static Dictionary<string, Color> Lv;

	/// <summary>
	/// Same layout as Qing, with accent (255,178,33).
	/// </summary>
	public static Dictionary<string, Color> Huang;

	/// <summary>
	/// Same layout as Qing, with accent (198,83,255). A key added to any palette has to be added to
	/// all six, or lookups that work in one palette fail in another.
	/// </summary>
	public static Dictionary<string, Color> Zi;

	/// <summary>
	/// Runs once, before the first access to any static field. The initializers below call
	/// Dictionary.Add, so if BuildConfigString returned the same string for two arguments, the
	/// constructor would throw ArgumentException. Skins would then raise
	/// TypeInitializationException on this access and on every later one.
	/// </summary>
	static Skins()
	{
		// Each pair builds a key with BuildConfigString and a color with Color.FromRgb, which sets
		// alpha to 255, so every color is fully opaque. The six palettes together make 96
		// BuildConfigString calls, all inside this constructor.
		Hui = new Dictionary<string, Color>
		{
			{
				NativeHost.BuildConfigString(36118),
				Color.FromRgb(0, 0, 0)
			},
			{
				NativeHost.BuildConfigString(36140),
				Color.FromRgb(byte.MaxValue, byte.MaxValue, byte.MaxValue)
			},
			{
				NativeHost.BuildConfigString(36162),
				Color.FromRgb(66, 66, 66)
			},
			{
				NativeHost.BuildConfigString(36180),
				Color.FromRgb(0, 0, 0)
			},
			{
				NativeHost.BuildConfigString(12490),
				Color.FromRgb(223, 225, 230)
			},
			{
				NativeHost.BuildConfigString(36196),
				Color.FromRgb(66, 66, 66)
			},
			{
				NativeHost.BuildConfigString(36214),
				Color.FromRgb(223, 225, 230)
			},
			{
				NativeHost.BuildConfigString(4532),
				Color.FromRgb(66, 66, 66)
			},
			{
				NativeHost.BuildConfigString(36236),
				Color.FromRgb(byte.MaxValue, byte.MaxValue, byte.MaxValue)
			},
			{
				NativeHost.BuildConfigString(32338),
				Color.FromRgb(66, 66, 66)
			},
			{
				NativeHost.BuildConfigString(36252),
				Color.FromRgb(240, 82, 101)
			},
			{
				NativeHost.BuildConfigString(36280),
				Color.FromRgb(223, 225, 230)
			},
			{
				NativeHost.BuildConfigString(36298),
				Color.FromRgb(66, 66, 66)
			},
			{
				NativeHost.BuildConfigString(36316),
				Color.FromRgb(223, 225, 230)
			},
			{
				NativeHost.BuildConfigString(36338),
				Color.FromRgb(66, 66, 66)
			},
			{
				NativeHost.BuildConfigString(36360),
				Color.FromRgb(66, 66, 66)
			}
		};
		// Example: the key from 36118 gives (0,0,0) in Hui but (71,192,235) here. The key from
		// 36252 gives (240,82,101) in both, so switching palettes changes only some slots.
		Qing = new Dictionary<string, Color>
		{
			{
				NativeHost.BuildConfigString(36118),
				Color.FromRgb(71, 192, 235)
			},
			{
				NativeHost.BuildConfigString(36140),
				Color.FromRgb(byte.MaxValue, byte.MaxValue, byte.MaxValue)
			},
			{
				NativeHost.BuildConfigString(36162),
				Color.FromRgb(71, 192, 235)
			},
			{
				NativeHost.BuildConfigString(36180),
				Color.FromRgb(byte.MaxValue, byte.MaxValue, byte.MaxValue)
			},
			{
				NativeHost.BuildConfigString(12490),
				Color.FromRgb(71, 192, 235)
			},
			{
				NativeHost.BuildConfigString(36196),
				Color.FromRgb(byte.MaxValue, byte.MaxValue, byte.MaxValue)
			},
			{
				NativeHost.BuildConfigString(36214),
				Color.FromRgb(244, 244, 244)
			},
			{
				NativeHost.BuildConfigString(4532),
				Color.FromRgb(66, 66, 66)
			},
			{
				NativeHost.BuildConfigString(36236),
				Color.FromRgb(byte.MaxValue, byte.MaxValue, byte.MaxValue)
			},
			{
				NativeHost.BuildConfigString(32338),
				Color.FromRgb(66, 66, 66)
			},
			{
				NativeHost.BuildConfigString(36252),
				Color.FromRgb(240, 82, 101)
			},
			{
				NativeHost.BuildConfigString(36280),
				Color.FromRgb(244, 244, 244)
			},
			{
				NativeHost.BuildConfigString(36298),
				Color.FromRgb(66, 66, 66)
			},
			{
				NativeHost.BuildConfigString(36316),
				Color.FromRgb(71, 192, 235)
			},
			{
				NativeHost.BuildConfigString(36338),
				Color.FromRgb(byte.MaxValue, byte.MaxValue, byte.MaxValue)
			},
			{
				NativeHost.BuildConfigString(36360),
				Color.FromRgb(66, 66, 66)
			}
		};
		Hong = new Dictionary<string, Color>
		{
			{
				NativeHost.BuildConfigString(36118),
				Color.FromRgb(byte.MaxValue, 64, 64)
			},
			{
				NativeHost.BuildConfigString(36140),
				Color.FromRgb(byte.MaxValue, byte.MaxValue, byte.MaxValue)
			},
			{
				NativeHost.BuildConfigString(36162),
				Color.FromRgb(byte.MaxValue, 64, 64)
			},
			{
				NativeHost.BuildConfigString(36180),
				Color.FromRgb(byte.MaxValue, byte.MaxValue, byte.MaxValue)
			},
			{
				NativeHost.BuildConfigString(12490),
				Color.FromRgb(byte.MaxValue, 64, 64)
			},
			{
				NativeHost.BuildConfigString(36196),
				Color.FromRgb(byte.MaxValue, byte.MaxValue, byte.MaxValue)
			},
			{
				NativeHost.BuildConfigString(36214),
				Color.FromRgb(244, 244, 244)
			},
			{
				NativeHost.BuildConfigString(4532),
				Color.FromRgb(66, 66, 66)
			},
			{
				NativeHost.BuildConfigString(36236),
				Color.FromRgb(byte.MaxValue, byte.MaxValue, byte.MaxValue)
			},
			{
				NativeHost.BuildConfigString(32338),
				Color.FromRgb(66, 66, 66)
			},
			{
				NativeHost.BuildConfigString(36252),
				Color.FromRgb(240, 82, 101)
			},
			{
				NativeHost.BuildConfigString(36280),
				Color.FromRgb(244, 244, 244)
			},
			{
				NativeHost.BuildConfigString(36298),
				Color.FromRgb(66, 66, 66)
			},
			{
				NativeHost.BuildConfigString(36316),
				Color.FromRgb(byte.MaxValue, 64, 64)
			},
			{
				NativeHost.BuildConfigString(36338),
				Color.FromRgb(byte.MaxValue, byte.MaxValue, byte.MaxValue)
			},
			{
				NativeHost.BuildConfigString(36360),
				Color.FromRgb(66, 66, 66)
			}
		};
		Lv = new Dictionary<string, Color>
		{
			{
				NativeHost.BuildConfigString(36118),
				Color.FromRgb(62, 208, 173)
			},
			{
				NativeHost.BuildConfigString(36140),
				Color.FromRgb(byte.MaxValue, byte.MaxValue, byte.MaxValue)
			},
			{
				NativeHost.BuildConfigString(36162),
				Color.FromRgb(62, 208, 173)
			},
			{
				NativeHost.BuildConfigString(36180),
				Color.FromRgb(byte.MaxValue, byte.MaxValue, byte.MaxValue)
			},
			{
				NativeHost.BuildConfigString(12490),
				Color.FromRgb(62, 208, 173)
			},
			{
				NativeHost.BuildConfigString(36196),
				Color.FromRgb(byte.MaxValue, byte.MaxValue, byte.MaxValue)
			},
			{
				NativeHost.BuildConfigString(36214),
				Color.FromRgb(244, 244, 244)
			},
			{
				NativeHost.BuildConfigString(4532),
				Color.FromRgb(66, 66, 66)
			},
			{
				NativeHost.BuildConfigString(36236),
				Color.FromRgb(byte.MaxValue, byte.MaxValue, byte.MaxValue)
			},
			{
				NativeHost.BuildConfigString(32338),
				Color.FromRgb(66, 66, 66)
			},
			{
				NativeHost.BuildConfigString(36252),
				Color.FromRgb(240, 82, 101)
			},
			{
				NativeHost.BuildConfigString(36280),
				Color.FromRgb(244, 244, 244)
			},
			{
				NativeHost.BuildConfigString(36298),
				Color.FromRgb(66, 66, 66)
			},
			{
				NativeHost.BuildConfigString(36316),
				Color.FromRgb(62, 208, 173)
			},
			{
				NativeHost.BuildConfigString(36338),
				Color.FromRgb(byte.MaxValue, byte.MaxValue, byte.MaxValue)
			},
			{
				NativeHost.BuildConfigString(36360),
				Color.FromRgb(66, 66, 66)
			}
		};
		Huang = new Dictionary<string, Color>
		{
			{
				NativeHost.BuildConfigString(36118),
				Color.FromRgb(byte.MaxValue, 178, 33)
			},
			{
				NativeHost.BuildConfigString(36140),
				Color.FromRgb(byte.MaxValue, byte.MaxValue, byte.MaxValue)
			},
			{
				NativeHost.BuildConfigString(36162),
				Color.FromRgb(byte.MaxValue, 178, 33)
			},
			{
				NativeHost.BuildConfigString(36180),
				Color.FromRgb(byte.MaxValue, byte.MaxValue, byte.MaxValue)
			},
			{
				NativeHost.BuildConfigString(12490),
				Color.FromRgb(byte.MaxValue, 178, 33)
			},
			{
				NativeHost.BuildConfigString(36196),
				Color.FromRgb(byte.MaxValue, byte.MaxValue, byte.MaxValue)
			},
			{
				NativeHost.BuildConfigString(36214),
				Color.FromRgb(244, 244, 244)
			},
			{
				NativeHost.BuildConfigString(4532),
				Color.FromRgb(66, 66, 66)
			},
			{
				NativeHost.BuildConfigString(36236),
				Color.FromRgb(byte.MaxValue, byte.MaxValue, byte.MaxValue)
			},
			{
				NativeHost.BuildConfigString(32338),
				Color.FromRgb(66, 66, 66)
			},
			{
				NativeHost.BuildConfigString(36252),
				Color.FromRgb(240, 82, 101)
			},
			{
				NativeHost.BuildConfigString(36280),
				Color.FromRgb(244, 244, 244)
			},
			{
				NativeHost.BuildConfigString(36298),
				Color.FromRgb(66, 66, 66)
			},
			{
				NativeHost.BuildConfigString(36316),
				Color.FromRgb(byte.MaxValue, 178, 33)
			},
			{
				NativeHost.BuildConfigString(36338),
				Color.FromRgb(byte.MaxValue, byte.MaxValue, byte.MaxValue)
			},
			{
				NativeHost.BuildConfigString(36360),
				Color.FromRgb(66, 66, 66)
			}
		};
		Zi = new Dictionary<string, Color>
		{
			{
				NativeHost.BuildConfigString(36118),
				Color.FromRgb(198, 83, byte.MaxValue)
			},
			{
				NativeHost.BuildConfigString(36140),
				Color.FromRgb(byte.MaxValue, byte.MaxValue, byte.MaxValue)
			},
			{
				NativeHost.BuildConfigString(36162),
				Color.FromRgb(198, 83, byte.MaxValue)
			},
			{
				NativeHost.BuildConfigString(36180),
				Color.FromRgb(byte.MaxValue, byte.MaxValue, byte.MaxValue)
			},
			{
				NativeHost.BuildConfigString(12490),
				Color.FromRgb(198, 83, byte.MaxValue)
			},
			{
				NativeHost.BuildConfigString(36196),
				Color.FromRgb(byte.MaxValue, byte.MaxValue, byte.MaxValue)
			},
			{
				NativeHost.BuildConfigString(36214),
				Color.FromRgb(244, 244, 244)
			},
			{
				NativeHost.BuildConfigString(4532),
				Color.FromRgb(66, 66, 66)
			},
			{
				NativeHost.BuildConfigString(36236),
				Color.FromRgb(byte.MaxValue, byte.MaxValue, byte.MaxValue)
			},
			{
				NativeHost.BuildConfigString(32338),
				Color.FromRgb(66, 66, 66)
			},
			{
				NativeHost.BuildConfigString(36252),
				Color.FromRgb(240, 82, 101)
			},
			{
				NativeHost.BuildConfigString(36280),
				Color.FromRgb(244, 244, 244)
			},
			{
				NativeHost.BuildConfigString(36298),
				Color.FromRgb(66, 66, 66)
			},
			{
				NativeHost.BuildConfigString(36316),
				Color.FromRgb(198, 83, byte.MaxValue)
			},
			{
				NativeHost.BuildConfigString(36338),
				Color.FromRgb(byte.MaxValue, byte.MaxValue, byte.MaxValue)
			},
			{
				NativeHost.BuildConfigString(36360),
				Color.FromRgb(66, 66, 66)
			}
		};
	}
}
