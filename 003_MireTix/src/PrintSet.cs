/*
 * A mutable value struct of print settings: a checked flag, sheet id, direction and four margins.
 */
namespace MireTix
{
	public struct PrintSet
	{
		public bool IsChecked;

		public string DeclarationKind;

		public int sheetid;

		public double dybl;

		public int PrintDirection;

		public double top;

		public double bottom;

		public double left;

		public double right;
	}
}
