namespace Evtero.MVC
{
    /// <summary>A model laid out as rows and columns of cells (RowsCount and ColumnsCount, as every model has).</summary>
    public abstract class AbstractTableModel : AbstractModel
    {
    }
}
