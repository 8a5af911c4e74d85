/*
 * Exposes a flat list as a table whose rows each hold a fixed number of items, mapping a row and
 * column to list position row * itemsPerRow + column. SimpleListModel is the one-column case. A
 * List argument is kept by reference, not copied, so RowsCount and Data reflect removals made
 * through DoRemoveRows or by the caller. Update swaps in a different list and then raises a change
 * notification.
 */
namespace SYDENOR.Common.UI.ModelView
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using Evtero;
    using Evtero.MVC;
    using Index = Evtero.MVC.Index;

    public class SimpleListModel<T> : WrappedListModel<T>
    {
        public SimpleListModel(List<T> dataList) : base(dataList, 1) { }
        public SimpleListModel(T[] dataList) : base(dataList, 1) { }
    }

    public class WrappedListModel<T> : AbstractModel, IEnumerable<T>
    {
        private List<T> _dataList;
        private readonly int _itemsPerRow;

        public WrappedListModel(List<T> dataList, int itemsPerRow)
        {
            _dataList = dataList;
            _itemsPerRow = itemsPerRow;
        }

        /// <summary>
        /// The array is copied into a new list, so later writes to the array are not seen.
        /// </summary>
        public WrappedListModel(T[] dataList, int itemsPerRow) : this(dataList.ToList(), itemsPerRow) { }

        public WrappedListModel(List<T> dataList) : this(dataList, 1) { }

        public override int RowsCount
        {
            get
            {
                // Rounds up: 7 items with 3 per row give 7 / 3 = 2, plus one row for the remainder
                // of 1, so 3 rows.
                var result = _dataList.Count / _itemsPerRow;

                if (_dataList.Count % _itemsPerRow > 0)
                {
                    return result + 1;
                }

                return result;
            }
        }

        public override int ColumnsCount { get { return _itemsPerRow; } }

        /// <summary>
        /// With 3 items per row, row 2 column 1 maps to position 2 * 3 + 1 = 7.
        /// </summary>
        private int GetLinearIndex(Index index) { return index.Row * _itemsPerRow + index.Column; }

        public override Type TypeRole(Index index)
        {
            int linearIndex = GetLinearIndex(index);
            // Positions past the end of the list, such as empty cells in a short last row, have no
            // type.
            if (linearIndex >= _dataList.Count)
            {
                return null;
            }

            var data = _dataList[linearIndex];
            return data == null ? null : data.GetType();
        }

        public void Invalidate(Index index) { OnDataChanged(index, index, 0); }

        public void Invalidate(T item)
        {
            // If no item matches, index stays 0 and the first cell is reported as changed.
            var index = 0;
            for (var i = 0; i < _dataList.Count; i++)
            {
                var currnetItem = _dataList[i];
                if (EqualityComparer<T>.Default.Equals(item, currnetItem))
                {
                    index = i;
                    break;
                }
            }

            // Converts the position back to a cell: position 7 with 3 columns gives row 7 / 3 = 2
            // and column 7 % 3 = 1.
            var temp = Index(index / ColumnsCount, index % ColumnsCount);
            OnDataChanged(temp, temp, 0);
        }

        public void Update(List<T> data)
        {
            _dataList = data;
            Invalidate(0);
        }

        protected override bool DoRemoveRows(int row, int count)
        {
            for (var i = 0; i < count; i++)
            {
                // Removes at the same position count times, because each removal shifts the
                // following items down into that slot. The row number is used directly as the list
                // position.
                _dataList.RemoveAt(row);
            }

            return true;
        }

        public override object Data(Index index)
        {
            if (index.Column < 0 || index.Column >= ColumnsCount)
            {
                throw new InvalidOperationException("Invalid column requested");
            }

            var linearIndex = GetLinearIndex(index);
            // Returns null for empty cells from the end of the list up to one row's width past it,
            // and for negative positions. For example, with 7 items, positions 7 to 9 return null.
            if (linearIndex >= _dataList.Count
                && linearIndex < _dataList.Count + _itemsPerRow
                || linearIndex < 0)
            {
                return null;
            }

            return _dataList[linearIndex];
        }

        public override Index Index(int row, int column) { return new Index(this, row, column); }

        public IEnumerator<T> GetEnumerator() { return _dataList.GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
