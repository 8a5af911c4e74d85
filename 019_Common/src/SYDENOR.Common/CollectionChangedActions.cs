/*
 * Kinds of change a collection can report: insert, remove, replace, move and clear.
 */
namespace SYDENOR.Common
{
    public enum CollectionChangedActions
    {
        Insert,
        Remove,
        Replace,
        Move,
        Clear,
    }
}
