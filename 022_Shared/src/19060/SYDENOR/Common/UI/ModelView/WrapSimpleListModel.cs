/*
 * Presents a flat list as a table with a fixed column count, filling each row left to right. The
 * constructor computes the row count and splits the list into row-sized chunks with
 * SplitEnumerable. Data then looks up the chunk for the row and the item at the column within it.
 * The chunks are built once, so later changes to the source list do not show in the model.
 */
namespace SYDENOR.Common.UI.ModelView
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using Evtero;
    using Evtero.MVC;

    public class WrapSimpleListModel<T> : AbstractTableModel
    {
        private readonly List<IEnumerable<T>> _dataList;
        private readonly int _rows;
        private readonly int _columns;

        public WrapSimpleListModel(List<T> dataList, int columns)
        {
            // Ceiling division: 7 items in 3 columns give 7 / 3 = 2.33, which rounds up to 3 rows.
            _rows = (int)Math.Ceiling((double)dataList.Count / columns);
            _columns = columns;
            _dataList = SplitEnumerable(dataList, _columns).ToList();
        }

        public override int ColumnsCount { get { return _columns; } }

        public override int RowsCount { get { return _rows; } }

        public override object Data(Index index)
        {
            // The last row can be shorter than the column count, so a column past its end yields
            // null. For example, with 7 items in 3 columns, row 2 holds one item, and columns 1
            // and 2 return null.
            List<T> l = _dataList[index.Row].ToList();
            if (l.Count <= index.Column)
            {
                return null;
            }

            return l[index.Column];
        }

        public void Invalidate(Index index) { OnDataChanged(index, index, 0); }

        /// <summary>
        /// Starts a fresh list after each yield so that groups already handed out are not
        /// overwritten. A final partial group is yielded only if it is nonempty.
        /// </summary>
        public static IEnumerable<IEnumerable<T>> SplitEnumerable(IEnumerable<T> enumerable, int groupSize)
        {
            var lst = new List<T>(groupSize);
            foreach (T item in enumerable)
            {
                lst.Add(item);
                if (lst.Count == groupSize)
                {
                    yield return lst;
                    lst = new List<T>(groupSize);
                }
            }

            if (lst.Count != 0)
            {
                yield return lst;
            }
        }
    }
}
