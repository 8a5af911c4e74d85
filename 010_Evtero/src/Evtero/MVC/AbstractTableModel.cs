namespace Evtero.MVC
{
    /// <summary>A model laid out as rows and columns of cells.</summary>
    public abstract class AbstractTableModel : AbstractModel
    {
        public abstract int RowsCount { get; }

        public abstract int ColumnsCount { get; }
    }
}
