/*
 * A table model that lays a flat list out in rows of fixed width, mapping row and column to the
 * linear index Row * itemsPerRow + Column. Cells past the end of the last row read as null. Update
 * swaps the list and invalidates the model, and Invalidate(T) finds an item's cell by equality.
 * SimpleListModel is the one-column case.
 */
using System.Collections.Generic;
using Evtero.MVC;
using Evtero.SceneV2.Widgets;

namespace SYDENOR.Common.UI.ModelView
{
	public class WrappedListModel<T> : GroupTableModel, IEnumerable<T>
	{
		private IList<T> _dataList;
		private readonly int _itemsPerRow;

		public WrappedListModel(IList<T> dataList, int itemsPerRow)
		{
			_dataList = dataList;
			_itemsPerRow = itemsPerRow;
		}

		public override int RowsCount
		{
			get
			{
				// Ceiling division: 7 items at 3 per row give 2 rows plus 1, so 3 rows.
				// itemsPerRow must be non-zero.
				var rows = _dataList.Count / _itemsPerRow;
				if (_dataList.Count % _itemsPerRow > 0)
				{
					return rows + 1;
				}
				return rows;
			}
		}

		public override int ColumnsCount => _itemsPerRow;

		private int GetLinearIndex(Index index)
		{
			return index.Row * _itemsPerRow + index.Column;
		}

		public override System.Type TypeRole(Index index)
		{
			var li = GetLinearIndex(index);
			if (li >= _dataList.Count)
				return null;

			var item = _dataList[li];
			return item?.GetType();
		}

		public void Invalidate(Index index)
		{
			OnDataChanged(index, index, 0);
		}

		public void Invalidate(T item)
		{
			// Uses the first equal item. With 3 items per row, linear index 7 becomes row 2,
			// column 1.
			var actualIndex = 0;
			for (var i = 0; i < _dataList.Count; i++)
			{
				var dataItem = _dataList[i];
				if (EqualityComparer<T>.Default.Equals(item, dataItem))
				{
					actualIndex = i;
					break;
				}
			}

			var index = Index(actualIndex / ColumnsCount, actualIndex % ColumnsCount);
			OnDataChanged(index, index, 0);
		}

		public void Update(IList<T> data)
		{
			_dataList = data;
			base.Invalidate(0);
		}

		protected override bool DoRemoveRows(int row, int count)
		{
			throw new System.NotSupportedException();
		}

		public override object Data(Index index)
		{
			if (index.Column < 0 || index.Column >= ColumnsCount)
				throw new System.InvalidOperationException("Invalid column requested");

			var li = GetLinearIndex(index);
			// Only the padding cells of the final row return null. With 7 items at 3 per row,
			// Index(2,1) is linear index 7, which is at least 7, so it returns null.
			if (li >= _dataList.Count && li < _dataList.Count + _itemsPerRow)
				return null;
			return _dataList[li];
		}

		public IEnumerator<T> GetEnumerator()
		{
			return _dataList.GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}

	public class SimpleListModel<T> : WrappedListModel<T>
	{
		public SimpleListModel(IList<T> dataList) : base(dataList, 1)
		{
		}
	}
}
