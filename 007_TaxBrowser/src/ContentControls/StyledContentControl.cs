/*
 * A content control whose static constructor overrides dependency-property metadata, so every
 * instance has a 5-unit minimum width and height and is styled by a theme style keyed to its own
 * type.
 */
using System.Windows;
using System.Windows.Controls;

namespace ContentControls
{
    class StyledContentControl : ContentControl
    {

        object PickedAdorner;

        public StyledContentControl(ViewHost W)
        {

        }

        public void UpdateBounds(Rect R)
        {
        }

        public void SetOrigin(Point P)
        {
        }
        static StyledContentControl()
        {

            FrameworkElement.MinHeightProperty.OverrideMetadata(typeof(StyledContentControl), new FrameworkPropertyMetadata(5.0));
            FocusVisualStyleProperty.OverrideMetadata(typeof(StyledContentControl), new FrameworkPropertyMetadata((PropertyChangedCallback)null));
            // Keying the default style to this type makes WPF look up a style for this control
            // rather than reuse the ContentControl one.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(StyledContentControl), new FrameworkPropertyMetadata(typeof(StyledContentControl)));
            FrameworkElement.MinWidthProperty.OverrideMetadata(typeof(StyledContentControl), new FrameworkPropertyMetadata(5.0));
        }
    }
}
