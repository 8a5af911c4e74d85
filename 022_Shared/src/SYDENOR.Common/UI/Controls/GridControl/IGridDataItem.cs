/*
 * Accepts data together with its row and column; it is contravariant in T.
 */
namespace SYDENOR.Common.UI.Controls.GridControl
{
    public interface IGridDataItem<in T>
    {
        void SetData(T data, int row, int column);
    }
}
