/*
 * Declares a WPF window with a text box, a prompt text block, and confirm and cancel buttons, and
 * holds a folder name and an integer id in private fields. WPF's XAML loader calls
 * IComponentConnector.Connect once for each connection id, which is where named controls and click
 * handlers are attached to this class.
 */
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using TaxBrowser.Domains;

namespace TaxBrowser
{
	public class CollectionWJJEditWindow : Window, IComponentConnector
	{
		private string _folderName;

		private int _id;

		internal TextBox WjjText;

		internal TextBlock PromptMessage;

		internal Button BtnDefine;

		internal Button BtnCancel;

		private bool _contentLoaded;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public CollectionWJJEditWindow()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public CollectionWJJEditWindow(int id)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void BtnDefine_Click(object sender, RoutedEventArgs e)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void BtnCancel_Click(object sender, RoutedEventArgs e)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void InitializeComponent()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		void IComponentConnector.Connect(int connectionId, object target)
		{
		}
	}
}
