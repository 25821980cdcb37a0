/*
 * Holds one browsing-history entry with its date split into year, month and day, plus name, time,
 * website, image and score; two entries are equal when their score and website match.
 */
using System.Windows.Media.Imaging;

namespace TaxBrowser;

public class HistoryInfoDataModel
{
	public int yearNum { get; set; }

	public int monthNum { get; set; }

	public int dayNum { get; set; }

	public string Name { get; set; }

	public string BrowseTime { get; set; }

	public string Website { get; set; }

	public BitmapImage ImgObj { get; set; }

	public double Score { get; set; }

	public override int GetHashCode()
	{
		// Hashes only the two fields Equals compares, so equal entries get the same hash; a null
		// Website adds 0.
		return Score.GetHashCode() ^ (Website == null ? 0 : Website.GetHashCode());
	}

	public override bool Equals(object obj)
	{
		if ((object)this == obj)
		{
			return true;
		}
		HistoryInfoDataModel other = obj as HistoryInfoDataModel;
		if (other != null)
		{
			return Score == other.Score && string.Equals(Website, other.Website);
		}
		return false;
	}

	public HistoryInfoDataModel()
	{
		Website = string.Empty;
		Name = string.Empty;
	}
}
