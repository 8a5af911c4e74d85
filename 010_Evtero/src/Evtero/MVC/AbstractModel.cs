using System;

namespace Evtero.MVC
{
    /// <summary>
    /// Data shown by an item view, cell by cell. Views listen to <see cref="DataChanged"/> (the changed block of
    /// cells and the role that changed) to refresh the items they show.
    /// </summary>
    public abstract class AbstractModel
    {
        public event Action<Index, Index, int> DataChanged;

        public abstract object Data(Index index);

        /// <summary>Draw order of the item at the index (0 unless a model says otherwise).</summary>
        public virtual int OrderRole(Index index)
        {
            return 0;
        }

        /// <summary>The type of the data at the index, used to choose its view.</summary>
        public virtual Type TypeRole(Index index)
        {
            var data = Data(index);
            return data != null ? data.GetType() : null;
        }

        public Index Index(int row, int column)
        {
            return new Index(row, column, this);
        }

        protected void OnDataChanged(Index leftTop, Index rightBottom, int role)
        {
            if (DataChanged != null)
                DataChanged(leftTop, rightBottom, role);
        }
    }
}
