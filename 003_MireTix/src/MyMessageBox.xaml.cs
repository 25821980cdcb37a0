/*
 * A HandyControl message-box window that reports which button closed it through Result. Each click
 * handler writes a MessageBoxResult and then closes the window, so a caller reads Result after the
 * window has closed. The Yes handler gives Yes and the No handler gives No. The Cancel handler and
 * both numbered button handlers give Cancel. ResolveIcon turns a supplied object into a frozen
 * ImageSource.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;

namespace MireTix
{
	public class MyMessageBox : HandyControl.Controls.Window
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal string GetCaption()
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void SetCaption(string value)
		{
		}

		internal string Message
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal string GetFirstLine()
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void SetFirstLine(string value)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal string GetSecondLine()
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void SetSecondLine(string value)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal string GetThirdLine()
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void SetThirdLine(string value)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal string GetFirstStyle()
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void SetFirstStyle(string value)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal string GetSecondStyle()
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void SetSecondStyle(string value)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal string GetThirdStyle()
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void SetThirdStyle(string value)
		{
		}

		/// <summary>
		/// Holds MessageBoxResult.None, the enum's zero value, until a click handler assigns it, so
		/// a window closed without one of those buttons reports None.
		/// </summary>
		public MessageBoxResult Result
		{
			get;
			set;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public MyMessageBox()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal MyMessageBox(string message)
			: this()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal MyMessageBox(string message, string caption)
			: this()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal MyMessageBox(string message, string caption, MessageBoxButton button)
			: this()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal MyMessageBox(string message, string caption, MessageBoxImage image)
			: this()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal MyMessageBox(string message, string caption, MessageBoxButton button, MessageBoxImage image)
			: this()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal MyMessageBox(string message, string message1, string message2, string strMessageStyle, string strMessageStyle1, string strMessageStyle2, string caption, MessageBoxButton button, MessageBoxImage image)
			: this()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SetButtons(MessageBoxButton e)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SetImage(MessageBoxImage e)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static ImageSource ResolveIcon(object e)
		{
			// The cast throws InvalidCastException for a non-ImageSource object, and a null
			// argument passes the cast but fails at GetAsFrozen with a NullReferenceException;
			// GetAsFrozen returns a frozen Freezable, which is cast back to ImageSource and can be
			// shared across threads.
			return (ImageSource)((ImageSource)e).GetAsFrozen();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void YesButton_Click(object sender, RoutedEventArgs e)
		{
			// Assigning before Close means the value is already in place when Closed handlers run
			// or when ShowDialog returns to the caller.
			Result = MessageBoxResult.Yes;
			Close();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void NoButton_Click(object sender, RoutedEventArgs e)
		{
			Result = MessageBoxResult.No;
			Close();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CancelButton_Click(object sender, RoutedEventArgs e)
		{
			Result = MessageBoxResult.Cancel;
			Close();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Button4_Click(object sender, RoutedEventArgs e)
		{
			// This maps to the same Cancel value as CancelButton and Button5, so Result alone
			// cannot tell these three buttons apart.
			Result = MessageBoxResult.Cancel;
			Close();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Button5_Click(object sender, RoutedEventArgs e)
		{
			Result = MessageBoxResult.Cancel;
			Close();
		}
	}
}
