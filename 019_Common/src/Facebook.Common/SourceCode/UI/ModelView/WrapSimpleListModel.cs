/*
 * Lays a flat list out as a grid read row by row: the constructor cuts the items into rows of
 * `columns` items with SplitEnumerable and stores the row count, and Data looks a cell up by row
 * and column. For 7 items in 3 columns there are ceil(7/3) = 3 rows, and the last row holds one
 * item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero.MVC;
using Index = Evtero.MVC.Index;

namespace SYDENOR.Common.UI.ModelView
{
    public class WrapSimpleListModel<T> : AbstractTableModel
    {
        private readonly List<IEnumerable<T>> _dataList;
        private int rows;
        private int columns;

        public WrapSimpleListModel(IList<T> dataList, int columns)
        {
            rows = (int) Math.Ceiling(((double)dataList.Count / (double)columns));
            this.columns = columns;
            _dataList = SplitEnumerable(dataList, columns).ToList();
        }

        public override int ColumnsCount
        {
            get { return columns; }
        }

        public override int RowsCount
        {
            get { return rows; }
        }

        public override object Data(Index index)
        {
            var list = _dataList[index.Row].ToList();
            // Only the last row can be shorter, so its missing cells, such as row 2, column 1 in
            // that example, return null instead of throwing.
            if (list.Count <= index.Column)
            {
                return null;
            }
            return list[index.Column];
        }


        public void Invalidate(Index index)
        {
            OnDataChanged(index, index, 0);   
        }

        public static IEnumerable<IEnumerable<T>> SplitEnumerable(IEnumerable<T> enumerable, int groupSize)
        {
            List<T> list = new List<T>(groupSize);
            foreach (var item in enumerable)
            {
               list.Add(item);
               if (list.Count == groupSize)
               {
                   yield return list;
                   // A fresh list follows each yield, so a group already handed out does not
                   // change when later items arrive. A trailing partial group is yielded only if
                   // it is non-empty, so empty input gives no groups.
                   list = new List<T>(groupSize);
               }
            }
            if (list.Count > 0)
            {
                yield return list;
            }
        }



    }
}
