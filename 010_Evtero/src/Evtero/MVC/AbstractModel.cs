/*
 * Base table-like data model: subclasses supply the row and column counts and per-cell data, and
 * it builds Index values bound to itself and raises change events. Structural edits go through
 * template methods, so a subclass does the work and the base raises the matching event only on
 * success.
 */
using System;

namespace Evtero.MVC
{
    public abstract class AbstractModel : IDataModel
    {
        public event Action<Index, Index, int> DataChanged;

        public event Action<int, int> RowsInserted;
        public event Action<int, int> RowsRemoved;
        public event Action<int, int> ColumnsInserted;
        public event Action<int, int> ColumnsRemoved;

        public abstract int RowsCount { get; }

        public abstract int ColumnsCount { get; }

        public abstract object Data(Index index);

        /// <summary>
        /// Defaults to 0 for every cell; subclasses override to give cells a different order.
        /// </summary>
        public virtual int OrderRole(Index index)
        {
            return 0;
        }

        /// <summary>
        /// Reports the runtime type of the cell's data, or null when the cell holds null.
        /// </summary>
        public virtual Type TypeRole(Index index)
        {
            var data = Data(index);
            return data != null ? data.GetType() : null;
        }

        /// <summary>
        /// Every index made here carries this model, which Index.IsValid and Index equality rely
        /// on.
        /// </summary>
        public virtual Index Index(int row, int column)
        {
            return new Index(row, column, this);
        }

        /// <summary>
        /// Reports a change from the given row through the last row across all columns. With
        /// RowsCount 10 and ColumnsCount 3, Invalidate(2) covers (2, 0) to (9, 2); on an empty
        /// model the Max calls keep the range at (row, 0) to (row, 0).
        /// </summary>
        public void Invalidate(int row = 0)
        {
            OnDataChanged(Index(row, 0), Index(System.Math.Max(row, RowsCount - 1), System.Math.Max(0, ColumnsCount - 1)), 0);
        }

        public bool RemoveRows(int row, int count)
        {
            // A non-positive count returns false without calling DoRemoveRows, and RowsRemoved is
            // raised only after DoRemoveRows reports success.
            if (count <= 0 || !DoRemoveRows(row, count))
                return false;
            OnRowsRemoved(row, count);
            return true;
        }

        /// <summary>
        /// Default removes nothing, so RemoveRows returns false unless a subclass overrides this.
        /// </summary>
        protected virtual bool DoRemoveRows(int row, int count)
        {
            return false;
        }

        protected void OnRowsInserted(int row, int count)
        {
            if (RowsInserted != null)
                RowsInserted(row, count);
        }

        protected void OnRowsRemoved(int row, int count)
        {
            if (RowsRemoved != null)
                RowsRemoved(row, count);
        }

        protected void OnColumnsInserted(int column, int count)
        {
            if (ColumnsInserted != null)
                ColumnsInserted(column, count);
        }

        protected void OnColumnsRemoved(int column, int count)
        {
            if (ColumnsRemoved != null)
                ColumnsRemoved(column, count);
        }

        protected void OnDataChanged(Index leftTop, Index rightBottom, int role = 0)
        {
            if (DataChanged != null)
                DataChanged(leftTop, rightBottom, role);
        }
    }
}
