/*
 * Lists the split directions Horizontal (0) and Vertical (1).
 */
namespace SYDENOR.Common.UI.Controls
{
    public enum SplitDirection
    {
        Horizontal,
        Vertical
    }
}
