/*
 * Standalone extension helpers that convert rectangles between System.Drawing and WPF, cast
 * objects to an expected type, and create empty rectangles and new transforms; no state is shared
 * between them.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace GeometryExtensions
{
    static class RectangleExtensions
    {
        public static Rect ToWpfRect(this System.Drawing.Rectangle a)
        {
            return new Rect(a.X, a.Y, a.Width, a.Height);
        }
        public static System.Drawing.Rectangle ToDrawingRectangle(this Rect a)
        {
            // The casts truncate toward zero, so X 2.7 becomes 2 and -1.5 becomes -1.
            return new System.Drawing.Rectangle((int)a.X, (int)a.Y, (int)a.Width, (int)a.Height);
        }
        public static Rect CreateEmptyRect()
        {
            return new Rect(new System.Windows.Point(0d, 0d), new System.Windows.Size(0d, 0d));
        }
        public static System.Windows.Media.Imaging.BitmapSource ToBitmapSource(this object Image)
        {
            return Image as System.Windows.Media.Imaging.BitmapSource;
        }
        public static T As<T>(this object a)
        {
            // Null or a mismatched type yields default(T), for example null for classes or 0 for
            // int, instead of throwing.
            return a is T ? (T)a : default(T);
        }
        public static T GetTransform<T>(this object a) where T : Transform
        {
            // The result does not depend on the receiver; each call builds a fresh T through its
            // parameterless constructor.
            return Activator.CreateInstance<T>();
        }
        public static TransformGroup CreateTransformGroup()
        {
            return new TransformGroup();
        }
        public static bool IsValidDimension(this double a)
        {
            return a < 0d || a == 0;
        }
    }
}
