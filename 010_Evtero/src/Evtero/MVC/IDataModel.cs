using System;

namespace Evtero.MVC
{
    /// <summary>The cells a view shows: their count, data, draw order and type, and the changes of them.</summary>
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
