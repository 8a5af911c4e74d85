/*
 * Scroll element that accepts typed data; it is contravariant in the data type.
 */
namespace SYDENOR.Common.UI.ContentScroll
{
    public interface IContentScrollView<in TDataType> : IContentScrollElement
    {
        void SetData(TDataType data);
    }
}
