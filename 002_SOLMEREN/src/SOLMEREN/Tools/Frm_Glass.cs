/*
 * Provides a borderless window, left out of the taskbar, that lies over a given main form and
 * shows a screen capture of that form as its background, keeping its bounds in step with it. The
 * constructor wires the main form's events: moving or resizing the main form, or showing the
 * overlay, calls SetBits, which re-captures through CaptureMain unless Common.IsWindowsVista is
 * true. Activating the main form brings the overlay forward, hiding it hides the overlay, and
 * closing it closes the overlay. Two nested helpers stand apart from the form: CommonClass adds
 * system-menu style bits to a form's window, and ImageDrawRect draws one cell of a grid image and
 * aligns rectangles inside others.
 */
using System;
using System.Drawing;
using System.Timers;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

namespace SOLMEREN.Tools
{
    /// <summary>
    /// 加载等待窗口
    /// </summary>
    public class Frm_Glass : Form
    {
        /// <summary>
        /// Container released by Dispose together with the form, when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Hooks the main form's Move, Resize, FormClosed and VisibleChanged events so the overlay
        /// follows it, and Activated so it stays in front. The Disposed handler removes these again,
        /// so a main form that outlives the overlay no longer calls into it.
        /// </summary>
        public Frm_Glass(Form main)
        {
            this.Main = main;
            this.FormBorderStyle = FormBorderStyle.None;
            this.ShowInTaskbar = false;
            // Once shown, the overlay takes the main form's bounds and picture.
            this.Shown += delegate
            {
                this.SetBits();
            };
            // Kept in a local so the Disposed handler can remove this exact delegate instance,
            // because a second anonymous delegate would not match it. The method-group handlers
            // can be removed with a new EventHandler because delegates to the same method and
            // target compare equal.
            EventHandler raise = delegate
            {
                base.BringToFront();
            };
            
            // Registered before the main form's events are hooked, and runs when the overlay is
            // disposed.
            Disposed += delegate
            {
                main.Activated -= raise;
                main.Move -= new EventHandler(Main_Move);
                main.FormClosed -= Main_FormClosed;
                main.Resize -= new EventHandler(Main_Resize);
                main.VisibleChanged -= new EventHandler(Main_VisibleChanged);
            };
            
            main.Activated += raise;
            main.Move += new EventHandler(Main_Move);
            main.FormClosed += Main_FormClosed;
            main.Resize += new EventHandler(Main_Resize);
            main.VisibleChanged += new EventHandler(Main_VisibleChanged);
        }
        /// <summary>
        /// The covered form. The constructor sets it, and every handler and CaptureMain read its
        /// visibility, location and size from it.
        /// </summary>
        public Form Main
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// 创建扩展信息
        /// </summary>
        protected override CreateParams CreateParams
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CreateParams createParams = base.CreateParams;
                // Adds two extended window style bits to the ones the base form supplies. WinForms
                // reads this property when it creates the window handle, so the bits apply from
                // creation on.
                createParams.ExStyle |= 128;
                createParams.ExStyle |= 524288;
                return createParams;
            }
        }
        
        /// <summary>
        /// 设置无焦点信息
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SetNoFocus()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Main_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Processes pending window messages first, then closes the overlay.
            Application.DoEvents();            
            this.Close();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Main_Resize(object sender, EventArgs e)
        {
            this.SetBits();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Main_Move(object sender, EventArgs e)
        {
            this.SetBits();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Main_VisibleChanged(object sender, EventArgs e)
        {
            // Only hides the overlay. It is not shown again when the main form becomes visible, so
            // whoever re-shows the main form has to show the overlay too.
            if (this.Main.Visible == false)
            {
                base.Visible = false;
            }
        }

        /// <summary>
        /// 设置窗体
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetBits()
        {
            // When Common.IsWindowsVista is true, nothing is captured or moved, and the overlay
            // keeps whatever bounds and background it already has.
            if (!Common.IsWindowsVista)
            {
                this.CaptureMain();
            }
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        /// <param name="disposing"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CaptureMain()
        {
            // Activating the main form raises its Activated event, which the constructor hooked to
            // bring the overlay to the front.
            this.Main.Activate();
            // Width and Height are the outer window size, so the capture includes the main form's
            // border and title bar.
            Bitmap bitmap = new Bitmap(this.Main.Width, this.Main.Height);
            Graphics graphics;
            try
            {
                graphics = Graphics.FromImage(bitmap);
            }
            catch (Exception)
            {
                // On failure the new bitmap is released and the overlay closes, leaving its
                // earlier background untouched.
                bitmap.Dispose();
                base.Close();
                return;
            }
            // Copies the screen pixels under the main form's bounds as the overlay's picture. The
            // overlay is then moved and sized to exactly those bounds so it covers the form.
            graphics.CopyFromScreen(this.Main.Location, new Point(0, 0), this.Main.Size);
            graphics.Dispose();
            // The picture of the last capture is released once the new one replaces it.
            Image last = base.BackgroundImage;
            base.BackgroundImage = bitmap;
            last?.Dispose();
            base.Location = this.Main.Location;
            base.Width = this.Main.Width;
            base.Height = this.Main.Height;
        }

        /// <summary>
        /// Static helper holding two window-style bits and the user32 calls that read and write a
        /// window's style.
        /// </summary>
        public class CommonClass
        {
            public const int WS_SYSMENU = 524288;

            public const int WS_MINIMIZEBOX = 131072;

            /// <summary>
            /// Both imports treat the style as a 32-bit int, and HandleRef keeps the form object
            /// alive for the length of each call.
            /// </summary>
            [DllImport("user32.dll", EntryPoint = "GetWindowLong", CharSet = CharSet.Auto)]
            private static extern int GetWindowLong(HandleRef hWnd, int nIndex);
            [DllImport("user32.dll", EntryPoint = "SetWindowLong", CharSet = CharSet.Auto)]
            private static extern IntPtr SetWindowLong(HandleRef hWnd, int nIndex, int dwNewLong);
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public static void SetTaskMenu(Form form)
            {
                // GWL_STYLE: adds the system menu and minimize box, so the borderless form keeps
                // its task bar menu.
                HandleRef handle = new HandleRef(form, form.Handle);
                SetWindowLong(handle, -16, GetWindowLong(handle, -16) | WS_SYSMENU | WS_MINIMIZEBOX);
            }


            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public CommonClass()
            {
            }
        }
        /// <summary>
        /// 关于图片拉升操作
        /// </summary>
        public class ImageDrawRect
        {
            /// <summary>
            /// 靠右对齐
            /// </summary>
            public static ContentAlignment anyRight;
            /// <summary>
            /// 靠上对齐
            /// </summary>
            public static ContentAlignment anyTop;
            /// <summary>
            /// 靠下对齐
            /// </summary>
            public static ContentAlignment anyBottom;
            /// <summary>
            /// 按中间对齐
            /// </summary>
            public static ContentAlignment anyCenter;
            /// <summary>
            /// 按中间对齐
            /// </summary>
            public static ContentAlignment anyMiddle;

            /// <summary>
            /// lr is measured in source-image pixels and is scaled to fill r.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public static void DrawRect(Graphics g, Bitmap img, Rectangle r, Rectangle lr, int index, int Totalindex)
            {
                // Draws the part lr of img (the frame index picked by the overload below),
                // stretched into r.
                g.DrawImage(img, r, lr, GraphicsUnit.Pixel);
            }

            /// <summary>
            /// Treats img as a grid whose cells are img.Width / Totalindex wide and img.Height /
            /// Totalindex high, with num cells per row, and trims 10 pixels from every side of the
            /// chosen cell. Example: a 480-wide image with Totalindex 10 has 48-pixel cells and num
            /// = 432 / 48 = 9. Index 12 gives column 12 % 9 = 3 and row 12 / 9 = 1, so lr starts at
            /// x = 3 * 48 + 10 = 154 and is 28 wide. A cell width of 0 makes the division throw
            /// DivideByZeroException.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public static void DrawRect(Graphics g, Bitmap img, Rectangle r, int index, int Totalindex)
            {
                //拉伸图片
                int num = 432 / (img.Width / Totalindex);
                //图片中心坐标
                Rectangle lr = new Rectangle(index % num * (img.Width / Totalindex) + 10, index / num * (img.Height / Totalindex) + 10, img.Width / Totalindex - 20, img.Height / Totalindex - 20);
                ImageDrawRect.DrawRect(g, img, r, lr, index, Totalindex);
            }

            /// <summary>
            /// 横向对齐
            /// </summary>
            /// <param name="alignThis">要对齐的尺寸</param>
            /// <param name="withinThis">对齐的区域</param>
            /// <param name="align">对齐方式</param>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public static Rectangle HAlignWithin(Size alignThis, Rectangle withinThis, ContentAlignment align)
            {
                // Each ContentAlignment value is a single bit, so masking tests which column align
                // names, and any left alignment leaves X unchanged. Example: width 20 inside X 0,
                // width 101. Right gives X 81, and center gives X (101 - 20 + 1) / 2 = 41, so an
                // odd spare pixel goes to the left gap.
                if ((align & anyRight) != 0)
                    withinThis.X += withinThis.Width - alignThis.Width;
                else if ((align & anyCenter) != 0)
                    withinThis.X += (withinThis.Width - alignThis.Width + 1) / 2;
                // Only X and Width change, while Y and Height pass through. Rectangle is a struct,
                // so the caller's rectangle is untouched and the result is the returned copy. When
                // alignThis is wider, the negative gap moves X left.
                withinThis.Width = alignThis.Width;
                return withinThis;
            }

            /// <summary>
            /// 竖向对齐
            /// </summary>
            /// <param name="alignThis">要对齐的尺寸</param>
            /// <param name="withinThis">对齐的区域</param>
            /// <param name="align">对齐方式</param>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public static Rectangle VAlignWithin(Size alignThis, Rectangle withinThis, ContentAlignment align)
            {
                // Same scheme on the vertical axis: bottom moves Y by the full gap, middle moves
                // it by (gap + 1) / 2, and top leaves it as is. X and Width pass through.
                if ((align & anyBottom) != 0)
                    withinThis.Y += withinThis.Height - alignThis.Height;
                else if ((align & anyMiddle) != 0)
                    withinThis.Y += (withinThis.Height - alignThis.Height + 1) / 2;
                withinThis.Height = alignThis.Height;
                return withinThis;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public ImageDrawRect()
            {
            }
            /// <summary>
            /// Builds each alignment mask once, before any static member is used, by OR-ing the
            /// three ContentAlignment members of one row or column. HAlignWithin and VAlignWithin
            /// read these masks.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            static ImageDrawRect()
            {
                ImageDrawRect.anyRight = ContentAlignment.TopRight | ContentAlignment.MiddleRight | ContentAlignment.BottomRight;
                ImageDrawRect.anyTop = ContentAlignment.TopLeft | ContentAlignment.TopCenter | ContentAlignment.TopRight;
                ImageDrawRect.anyBottom = ContentAlignment.BottomLeft | ContentAlignment.BottomCenter | ContentAlignment.BottomRight;
                ImageDrawRect.anyCenter = ContentAlignment.TopCenter | ContentAlignment.MiddleCenter | ContentAlignment.BottomCenter;
                ImageDrawRect.anyMiddle = ContentAlignment.MiddleLeft | ContentAlignment.MiddleCenter | ContentAlignment.MiddleRight;
            }
        }
    }
}
