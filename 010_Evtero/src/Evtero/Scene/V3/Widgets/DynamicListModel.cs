/*
 * Presents a list as a one-column table model, with rows mapping to list items. Every change made
 * through this class edits the list first and then raises the base model's notifications so bound
 * views can refresh. Assigning an item raises a data change for that row. Inserting an item
 * reports the inserted row. Row removal goes through the inherited RemoveRows, and DoRemoveRows
 * supplies the list edit for a range.
 */
using System.Collections;
using System.Collections.Generic;
using Evtero.MVC;

namespace Evtero.Scene.V3.Widgets
{
    public class DynamicListModel<T> : AbstractTableModel, IEnumerable<T>
    {
        private readonly IList<T> _items;

        public DynamicListModel(IList<T> items)
        {
            // A null argument gets a private empty list; otherwise the caller's list is kept by
            // reference, so edits made to it directly raise no notifications.
            _items = items ?? new List<T>();
        }

        public override int RowsCount
        {
            get { return _items.Count; }
        }

        public override int ColumnsCount
        {
            get { return 1; }
        }

        public int Count
        {
            get { return _items.Count; }
        }

        public T this[int index]
        {
            get { return _items[index]; }
            set
            {
                _items[index] = value;
                // The changed row is reported as the single cell at column 0, used as both
                // corners, with role 0.
                var cell = Index(index, 0);
                OnDataChanged(cell, cell, 0);
            }
        }

        public override object Data(Index index)
        {
            // Any row outside the list, or any column other than 0, gives null instead of
            // throwing.
            return index.Row >= 0 && index.Row < _items.Count && index.Column == 0 ? (object)_items[index.Row] : null;
        }

        public void Add(T item)
        {
            AddAt(item, _items.Count);
        }

        public void AddAt(T item, int index)
        {
            // The index is clamped into the range 0 to Count, so AddAt(x, 10) on 3 items appends
            // at 3 and AddAt(x, -2) inserts at 0.
            index = System.Math.Max(0, System.Math.Min(index, _items.Count));
            _items.Insert(index, item);
            OnRowsInserted(index, 1);
            Invalidate(index);
        }

        public bool Remove(T item)
        {
            // IndexOf finds the first equal item, so with duplicates only the first one is
            // removed.
            int index = _items.IndexOf(item);
            if (index < 0)
                return false;
            RemoveAt(index);
            return true;
        }

        public void RemoveAt(int index)
        {
            // The invalidated row is clamped to the last remaining row: removing index 4 of 5
            // items invalidates row 3, and emptying the list invalidates row 0.
            if (RemoveRows(index, 1))
                Invalidate(System.Math.Min(index, System.Math.Max(0, _items.Count - 1)));
        }

        public void Clear()
        {
            // An empty list skips both the removal and the invalidation.
            if (_items.Count > 0 && RemoveRows(0, _items.Count))
                Invalidate();
        }

        public int IndexOf(T item)
        {
            return _items.IndexOf(item);
        }

        public bool Contains(T item)
        {
            return _items.Contains(item);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        protected override bool DoRemoveRows(int row, int count)
        {
            // A range that starts below zero or runs past the end is refused. Removing at the same
            // row count times works because each removal shifts later items down.
            if (row < 0 || row + count > _items.Count)
                return false;
            for (int i = 0; i < count; i++)
                _items.RemoveAt(row);
            return true;
        }
    }
}
