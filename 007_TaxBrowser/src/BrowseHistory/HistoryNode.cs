/*
 * Tree node for a history entry whose child nodes live in DataList; the label is read and written
 * only through ReadLabel and WriteLabel.
 */
using System.Collections.Generic;

namespace BrowseHistory;

internal class HistoryNode
{
	private string label;

	public string ReadLabel()
	{
		return label;
	}

	public void WriteLabel(string a)
	{
		label = a;
	}

	public string Name { get; set; }

	public string BrowseTime { get; set; }

	public string Website { get; set; }

	public List<HistoryNode> DataList { get; set; }

	public HistoryNode()
	{
		label = null;
		Name = null;
		BrowseTime = null;
		Website = null;
		// DataList starts empty, not null, so children can be added at once.
		DataList = new List<HistoryNode>();
	}
}
