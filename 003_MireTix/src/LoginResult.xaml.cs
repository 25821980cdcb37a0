/*
 * A HandyControl window whose exit button records a fixed string in Result and closes the window.
 */
using System.Runtime.CompilerServices;
using System.Windows;

namespace MireTix
{
	public class Window_CwbbYzxWzx : HandyControl.Controls.Window
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Window_CwbbYzxWzx()
		{
		}

		public string Result { get; set; }

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ExitButton_Click(object sender, RoutedEventArgs e)
		{
			// Result is set before Close so code reading it after closing sees this value.
			Result = "退出系统";
			Close();
		}
	}
}
