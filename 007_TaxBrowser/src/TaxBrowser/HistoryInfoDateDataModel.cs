/*
 * Models one node of a date tree. Each node has a display name, year and month numbers, expanded
 * and selected flags, and a child list of the same type, so nodes can nest to any depth for
 * hierarchical binding. It declares PropertyChanged, but no member raises it.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace TaxBrowser
{
	public class HistoryInfoDateDataModel : INotifyPropertyChanged
	{
		private string _name;

		private bool _isExpanded;

		private bool _isSelected;

		private int _yearNum;

		private int _monthNum;

		private List<HistoryInfoDateDataModel> _dataList;

		public event PropertyChangedEventHandler PropertyChanged;

		public string Name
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

		public bool IsSelected
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Always returns true, and the setter discards its value, so _isSelected is never
				// read or written.
				return true;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		public bool IsExpanded
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return true;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		public int yearNum
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return 0;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		public int monthNum
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return 0;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		public List<HistoryInfoDateDataModel> DataList
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Returns null, so code that walks the tree must check for null before iterating
				// the children.
				return null;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public HistoryInfoDateDataModel()
		{
		}
	}
}
