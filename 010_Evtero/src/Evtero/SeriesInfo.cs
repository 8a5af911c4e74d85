/*
 * Keeps a size and a resize mode for each element of a sequence, where a negative size means "use
 * DefaultSize". Offsets, total length and hit-testing are recomputed on each call by summing sizes
 * from the first element.
 */
using System.Collections.Generic;

namespace Evtero
{
	public class SeriesInfo
	{
		private readonly List<SizeInfo> _items = new List<SizeInfo>();
		private ResizeMode _defaultResizeMode;

		public int DefaultSize { get; set; }

		public ResizeMode DefaultResizeMode
		{
			get { return _defaultResizeMode; }
			set
			{
				// Every item whose mode equals the old default is switched to the new value, so
				// those items follow the default. Items set to a different mode keep it.
				for (int i = 0; i < _items.Count; i++)
				{
					if (_items[i].ResizeMode == _defaultResizeMode)
						_items[i] = new SizeInfo(_items[i].Size, value);
				}
				_defaultResizeMode = value;
			}
		}

		public int Count
		{
			get { return _items.Count; }
			set
			{
				// Shrinking removes items from the end, while growing appends items that use the
				// default size and mode.
				if (value < _items.Count)
					_items.RemoveRange(value, _items.Count - value);
				else
					Insert(_items.Count, value - _items.Count);
			}
		}

		public int GetSize(int i)
		{
			// Indices out of range and unset (negative) sizes both return DefaultSize.
			return i >= 0 && i < _items.Count && _items[i].Size >= 0 ? _items[i].Size : DefaultSize;
		}

		public void SetSize(int i, int size)
		{
			// Out-of-range indices are ignored; the list never grows here.
			if (i >= 0 && i < _items.Count)
				_items[i] = new SizeInfo(size, _items[i].ResizeMode);
		}

		public ResizeMode GetResizeMode(int i)
		{
			return i >= 0 && i < _items.Count ? _items[i].ResizeMode : _defaultResizeMode;
		}

		public void SetResizeMode(int i, ResizeMode mode)
		{
			if (i >= 0 && i < _items.Count)
				_items[i] = new SizeInfo(_items[i].Size, mode);
		}

		public int Offset(int i)
		{
			int offset = 0;
			// Indices at or past Count each add DefaultSize. For example, with sizes [10, -1, 30]
			// and a default of 20, Offset(2) = 30 and Length() = 60.
			for (int k = 0; k < i; k++)
				offset += GetSize(k);
			return offset;
		}

		/// <summary>
		/// Using the same example, the element ends are 10, 30 and 60, so position 35 gives 2. Any
		/// position of 60 or more gives Count, and a negative position gives -1.
		/// </summary>
		public int Element(int position)
		{
			if (position < 0)
				return -1;
			int end = 0;
			for (int i = 0; i < _items.Count; i++)
			{
				end += GetSize(i);
				if (position < end)
					return i;
			}
			return _items.Count;
		}

		public int Length()
		{
			return Offset(_items.Count);
		}

		public void Insert(int start, int count)
		{
			// The start is clamped into [0, Count], so an insert past the end appends.
			start = System.Math.Max(0, System.Math.Min(start, _items.Count));
			for (int k = 0; k < count; k++)
				_items.Insert(start, new SizeInfo(-1, _defaultResizeMode));
		}

		public void Remove(int start, int count)
		{
			// A start outside the list is ignored, and the count is cut to the items that remain.
			if (start < 0 || start >= _items.Count)
				return;
			_items.RemoveRange(start, System.Math.Min(count, _items.Count - start));
		}

		public void Clear()
		{
			_items.Clear();
		}
	}
}
