/*
 * Plain data holder with two integer indices and two strings, no logic or validation.
 */
namespace MireTix
{
	public class SheetNodeModel
	{
		public int SheetIndex { get; set; }

		public int ListIndex { get; set; }

		public string Label { get; set; }

		public string Name { get; set; }
	}
}
