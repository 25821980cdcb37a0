/*
 * Exposes a date-time as the string property DateTimeString for binding and keeps the value in the
 * untyped _dateTime field. Its getter returns null and its setter does nothing.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;

namespace ViewModelBindings
{
	internal class DateTimeViewModel : INotifyPropertyChanged
	{
		private object _dateTime;

		public event PropertyChangedEventHandler PropertyChanged;

		public string DateTimeString
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DateTimeViewModel()
		{
		}
	}
}
