/*
 * Shared selection styling values created once in the static constructor: an opaque blue border
 * brush, a 2-unit border on all sides, and a black background at alpha 120 of 255, about 47%
 * opaque.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Effects;

namespace SelectionStyles
{
    abstract class SelectionResources
    {
        public static object SelectionBorderBrush;
        public static Thickness SelectionBorderThickness;
        public static object SelectionBackground;
        static SelectionResources()
        {
            SelectionBorderBrush = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 49, 106, 196));
            SelectionBorderThickness = new System.Windows.Thickness(2);
            SelectionBackground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(120, 0, 0, 0));
        }
    }
}
