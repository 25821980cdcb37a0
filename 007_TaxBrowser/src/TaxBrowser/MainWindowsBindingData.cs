/*
 * Bindable holder for a scale text that tells listeners about changes through
 * INotifyPropertyChanged.
 */
using System.ComponentModel;

namespace TaxBrowser;

public class MainWindowsBindingData : INotifyPropertyChanged
{
	private string scaleStr;

	public string ScaleStr
	{
		get
		{
			return scaleStr;
		}
		set
		{
			// Setting the same text again raises no event.
			if (!string.Equals(scaleStr, value))
			{
				scaleStr = value;
				OnPropertyChanged(nameof(ScaleStr));
			}
		}
	}

	public event PropertyChangedEventHandler PropertyChanged;

	private void OnPropertyChanged(string propertyName)
	{
		// Copying the delegate first means a handler removed between the null check and the call
		// cannot leave it null.
		PropertyChangedEventHandler handler = PropertyChanged;
		if (handler != null)
		{
			handler(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
