/*
 * Read-side contract of a data model: counts, per-cell data, order and type, index creation, and a
 * change event carrying two corner indices and a role.
 */
using System;

namespace Evtero.MVC
{
    public interface IDataModel
    {
        event Action<Index, Index, int> DataChanged;

        int RowsCount { get; }

        int ColumnsCount { get; }

        object Data(Index index);

        int OrderRole(Index index);

        Type TypeRole(Index index);

        Index Index(int row, int column);

        void Invalidate(int row = 0);
    }
}
