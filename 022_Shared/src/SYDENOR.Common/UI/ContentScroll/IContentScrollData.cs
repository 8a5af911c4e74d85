/*
 * Exposes integer X and Y coordinates with an untyped data payload.
 */
namespace SYDENOR.Common.UI.ContentScroll
{
    public interface IContentScrollData
    {
        int X { get; }
        int Y { get; }
        object Data { get; }
    }
}
