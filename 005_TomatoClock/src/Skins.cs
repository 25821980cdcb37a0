/*
 * Defines six fixed colour palettes (Hui, Qing, Hong, Lv, Huang, Zi) as public static
 * dictionaries, each mapping the same sixteen string keys to a WPF Color. The five coloured
 * palettes share one pattern. A single accent colour fills Button_Bg, Font_Fg, Base_Bg,
 * PrimaryBrush and Footer_Bg, white fills Button_Fg, Top_Fg, Base_Fg, Footer_Fg and Tab_Bg,
 * (244,244,244) fills Header_Bg and Side_Bg, and (66,66,66) is used for the remaining text. Hui
 * instead uses black for Button_Bg and Top_Fg and (223,225,230) for its background areas. Keys
 * match case-sensitively, so Footer_HOVER_FG must be spelled exactly.
 */
using System.Collections.Generic;

namespace TomatoClock
{
    /// <summary>
    /// 皮肤
    /// </summary>
    class Skins
    {
        /// <summary>
        /// 灰皮肤
        /// </summary>
        public static Dictionary<string, System.Windows.Media.Color> Hui = new Dictionary<string, System.Windows.Media.Color>()
        {

            {
                "Button_Bg",
                System.Windows.Media.Color.FromRgb(0, 0, 0)
            }
            ,
            {
                "Button_Fg",
                System.Windows.Media.Color.FromRgb(255, 255, 255)
            }
            ,
            {
                "Font_Fg",
                System.Windows.Media.Color.FromRgb(66, 66, 66)
            }
            ,
            {
                "Top_Fg",
                System.Windows.Media.Color.FromRgb(0, 0, 0)
            }
            ,
            {
                "Base_Bg",
                System.Windows.Media.Color.FromRgb(223, 225, 230)
            }
            ,
            {
                "Base_Fg",
                System.Windows.Media.Color.FromRgb(66, 66, 66)
            }
            ,
            {
                "Header_Bg",
                System.Windows.Media.Color.FromRgb(223, 225, 230)
            }
            ,
            {
                "Header_Fg",
                System.Windows.Media.Color.FromRgb(66, 66, 66)
            }
            ,
            {
                "Tab_Bg",
                System.Windows.Media.Color.FromRgb(255, 255, 255)
            }
            ,
            {
                "Tab_Fg",
                System.Windows.Media.Color.FromRgb(66, 66, 66)
            }
            ,
            {
                "PrimaryBrush",
                System.Windows.Media.Color.FromRgb(223, 225, 230)
            }
            ,
            {
                "Side_Bg",
                System.Windows.Media.Color.FromRgb(223, 225, 230)
            }
            ,
            {
                "Side_Fg",
                System.Windows.Media.Color.FromRgb(66, 66, 66)
            }
            ,
            {
                "Footer_Bg",
                System.Windows.Media.Color.FromRgb(223, 225, 230)
            }
            ,
            {
                "Footer_Fg",
                System.Windows.Media.Color.FromRgb(66, 66, 66)
            }
            ,
            {
                "Footer_HOVER_FG",
                System.Windows.Media.Color.FromRgb(66, 66, 66)
            }
             
        };
        /// <summary>
        /// 蓝皮肤
        /// </summary>
        public static Dictionary<string, System.Windows.Media.Color> Qing = new Dictionary<string, System.Windows.Media.Color>()
        {

            {
                "Button_Bg",
                System.Windows.Media.Color.FromRgb(71, 192, 235)
            }
            ,
            {
                "Button_Fg",
                System.Windows.Media.Color.FromRgb(255, 255, 255)
            }
            ,
            {
                "Font_Fg",
                System.Windows.Media.Color.FromRgb(71, 192, 235)
            }
            ,
            {
                "Top_Fg",
                System.Windows.Media.Color.FromRgb(255, 255, 255)
            }
            ,
            {
                "Base_Bg",
                System.Windows.Media.Color.FromRgb(71, 192, 235)
            }
            ,
            {
                "Base_Fg",
                System.Windows.Media.Color.FromRgb(255, 255, 255)
            }
            ,
            {
                "Header_Bg",
                System.Windows.Media.Color.FromRgb(244, 244, 244)
            }
            ,
            {
                "Header_Fg",
                System.Windows.Media.Color.FromRgb(66, 66, 66)
            }
            ,
            {
                "Tab_Bg",
                System.Windows.Media.Color.FromRgb(255, 255, 255)
            }
            ,
            {
                "Tab_Fg",
                System.Windows.Media.Color.FromRgb(66, 66, 66)
            }
            ,
            {
                "PrimaryBrush",
                System.Windows.Media.Color.FromRgb(71, 192, 235)
            }
            ,
            {
                "Side_Bg",
                System.Windows.Media.Color.FromRgb(244, 244, 244)
            }
            ,
            {
                "Side_Fg",
                System.Windows.Media.Color.FromRgb(66, 66, 66)
            }
            ,
            {
                "Footer_Bg",
                System.Windows.Media.Color.FromRgb(71, 192, 235)
            }
            ,
            {
                "Footer_Fg",
                System.Windows.Media.Color.FromRgb(255, 255, 255)
            }
            ,
            {
                "Footer_HOVER_FG",
                System.Windows.Media.Color.FromRgb(66, 66, 66)
            }
             
        };
        /// <summary>
        /// 红皮肤
        /// </summary>
        public static Dictionary<string, System.Windows.Media.Color> Hong = new Dictionary<string, System.Windows.Media.Color>()
        {

            {
                "Button_Bg",
                System.Windows.Media.Color.FromRgb(255, 64, 64)
            }
            ,
            {
                "Button_Fg",
                System.Windows.Media.Color.FromRgb(255, 255, 255)
            }
            ,
            {
                "Font_Fg",
                System.Windows.Media.Color.FromRgb(255, 64, 64)
            }
            ,
            {
                "Top_Fg",
                System.Windows.Media.Color.FromRgb(255, 255, 255)
            }
            ,
            {
                "Base_Bg",
                System.Windows.Media.Color.FromRgb(255, 64, 64)
            }
            ,
            {
                "Base_Fg",
                System.Windows.Media.Color.FromRgb(255, 255, 255)
            }
            ,
            {
                "Header_Bg",
                System.Windows.Media.Color.FromRgb(244, 244, 244)
            }
            ,
            {
                "Header_Fg",
                System.Windows.Media.Color.FromRgb(66, 66, 66)
            }
            ,
            {
                "Tab_Bg",
                System.Windows.Media.Color.FromRgb(255, 255, 255)
            }
            ,
            {
                "Tab_Fg",
                System.Windows.Media.Color.FromRgb(66, 66, 66)
            }
            ,
            {
                "PrimaryBrush",
                System.Windows.Media.Color.FromRgb(255, 64, 64)
            }
            ,
            {
                "Side_Bg",
                System.Windows.Media.Color.FromRgb(244, 244, 244)
            }
            ,
            {
                "Side_Fg",
                System.Windows.Media.Color.FromRgb(66, 66, 66)
            }
            ,
            {
                "Footer_Bg",
                System.Windows.Media.Color.FromRgb(255, 64, 64)
            }
            ,
            {
                "Footer_Fg",
                System.Windows.Media.Color.FromRgb(255, 255, 255)
            }
            ,
            {
                "Footer_HOVER_FG",
                System.Windows.Media.Color.FromRgb(66, 66, 66)
            }
             
        };
        /// <summary>
        /// 绿皮肤
        /// </summary>
        public static Dictionary<string, System.Windows.Media.Color> Lv = new Dictionary<string, System.Windows.Media.Color>()
        {

            {
                "Button_Bg",
                System.Windows.Media.Color.FromRgb(62, 208, 173)
            }
            ,
            {
                "Button_Fg",
                System.Windows.Media.Color.FromRgb(255, 255, 255)
            }
            ,
            {
                "Font_Fg",
                System.Windows.Media.Color.FromRgb(62, 208, 173)
            }
            ,
            {
                "Top_Fg",
                System.Windows.Media.Color.FromRgb(255, 255, 255)
            }
            ,
            {
                "Base_Bg",
                System.Windows.Media.Color.FromRgb(62, 208, 173)
            }
            ,
            {
                "Base_Fg",
                System.Windows.Media.Color.FromRgb(255, 255, 255)
            }
            ,
            {
                "Header_Bg",
                System.Windows.Media.Color.FromRgb(244, 244, 244)
            }
            ,
            {
                "Header_Fg",
                System.Windows.Media.Color.FromRgb(66, 66, 66)
            }
            ,
            {
                "Tab_Bg",
                System.Windows.Media.Color.FromRgb(255, 255, 255)
            }
            ,
            {
                "Tab_Fg",
                System.Windows.Media.Color.FromRgb(66, 66, 66)
            }
            ,
            {
                "PrimaryBrush",
                System.Windows.Media.Color.FromRgb(62, 208, 173)
            }
            ,
            {
                "Side_Bg",
                System.Windows.Media.Color.FromRgb(244, 244, 244)
            }
            ,
            {
                "Side_Fg",
                System.Windows.Media.Color.FromRgb(66, 66, 66)
            }
            ,
            {
                "Footer_Bg",
                System.Windows.Media.Color.FromRgb(62, 208, 173)
            }
            ,
            {
                "Footer_Fg",
                System.Windows.Media.Color.FromRgb(255, 255, 255)
            }
            ,
            {
                "Footer_HOVER_FG",
                System.Windows.Media.Color.FromRgb(66, 66, 66)
            }
             
        };
        /// <summary>
        /// 黄皮肤
        /// </summary>
        public static Dictionary<string, System.Windows.Media.Color> Huang = new Dictionary<string, System.Windows.Media.Color>()
        {

            {
                "Button_Bg",
                System.Windows.Media.Color.FromRgb(255, 178, 33)
            }
            ,
            {
                "Button_Fg",
                System.Windows.Media.Color.FromRgb(255, 255, 255)
            }
            ,
            {
                "Font_Fg",
                System.Windows.Media.Color.FromRgb(255, 178, 33)
            }
            ,
            {
                "Top_Fg",
                System.Windows.Media.Color.FromRgb(255, 255, 255)
            }
            ,
            {
                "Base_Bg",
                System.Windows.Media.Color.FromRgb(255, 178, 33)
            }
            ,
            {
                "Base_Fg",
                System.Windows.Media.Color.FromRgb(255, 255, 255)
            }
            ,
            {
                "Header_Bg",
                System.Windows.Media.Color.FromRgb(244, 244, 244)
            }
            ,
            {
                "Header_Fg",
                System.Windows.Media.Color.FromRgb(66, 66, 66)
            }
            ,
            {
                "Tab_Bg",
                System.Windows.Media.Color.FromRgb(255, 255, 255)
            }
            ,
            {
                "Tab_Fg",
                System.Windows.Media.Color.FromRgb(66, 66, 66)
            }
            ,
            {
                "PrimaryBrush",
                System.Windows.Media.Color.FromRgb(255, 178, 33)
            }
            ,
            {
                "Side_Bg",
                System.Windows.Media.Color.FromRgb(244, 244, 244)
            }
            ,
            {
                "Side_Fg",
                System.Windows.Media.Color.FromRgb(66, 66, 66)
            }
            ,
            {
                "Footer_Bg",
                System.Windows.Media.Color.FromRgb(255, 178, 33)
            }
            ,
            {
                "Footer_Fg",
                System.Windows.Media.Color.FromRgb(255, 255, 255)
            }
            ,
            {
                "Footer_HOVER_FG",
                System.Windows.Media.Color.FromRgb(66, 66, 66)
            }
             
        };
        /// <summary>
        /// 紫皮肤
        /// </summary>
        public static Dictionary<string, System.Windows.Media.Color> Zi = new Dictionary<string, System.Windows.Media.Color>()
        {

            {
                "Button_Bg",
                System.Windows.Media.Color.FromRgb(198, 83, 255)
            }
            ,
            {
                "Button_Fg",
                System.Windows.Media.Color.FromRgb(255, 255, 255)
            }
            ,
            {
                "Font_Fg",
                System.Windows.Media.Color.FromRgb(198, 83, 255)
            }
            ,
            {
                "Top_Fg",
                System.Windows.Media.Color.FromRgb(255, 255, 255)
            }
            ,
            {
                "Base_Bg",
                System.Windows.Media.Color.FromRgb(198, 83, 255)
            }
            ,
            {
                "Base_Fg",
                System.Windows.Media.Color.FromRgb(255, 255, 255)
            }
            ,
            {
                "Header_Bg",
                System.Windows.Media.Color.FromRgb(244, 244, 244)
            }
            ,
            {
                "Header_Fg",
                System.Windows.Media.Color.FromRgb(66, 66, 66)
            }
            ,
            {
                "Tab_Bg",
                System.Windows.Media.Color.FromRgb(255, 255, 255)
            }
            ,
            {
                "Tab_Fg",
                System.Windows.Media.Color.FromRgb(66, 66, 66)
            }
            ,
            {
                "PrimaryBrush",
                System.Windows.Media.Color.FromRgb(198, 83, 255)
            }
            ,
            {
                "Side_Bg",
                System.Windows.Media.Color.FromRgb(244, 244, 244)
            }
            ,
            {
                "Side_Fg",
                System.Windows.Media.Color.FromRgb(66, 66, 66)
            }
            ,
            {
                "Footer_Bg",
                System.Windows.Media.Color.FromRgb(198, 83, 255)
            }
            ,
            {
                "Footer_Fg",
                System.Windows.Media.Color.FromRgb(255, 255, 255)
            }
            ,
            {
                "Footer_HOVER_FG",
                System.Windows.Media.Color.FromRgb(66, 66, 66)
            }
             
        };
        /// <summary>
        /// Every member is static, so an instance carries no state and this constructor has nothing
        /// to set up; palettes are read through the class, e.g. Skins.Zi["Button_Bg"] gives
        /// (198,83,255). Color.FromRgb sets alpha to 255, so every entry is fully opaque. Indexing
        /// a missing key throws KeyNotFoundException, so a key added to one palette must be added
        /// to all six for code that switches between them.
        /// </summary>
        public Skins()
        {
        }
    }
}
