/*
 * Pairs two ElementAxisInfo values, one for width and one for height, describing an element's
 * sizing.
 */
namespace Evtero.Layouts.Elements
{
    public struct ElementInfo
    {
        public ElementInfo(ElementAxisInfo width, ElementAxisInfo height)
        {
            Width = width;
            Height = height;
        }

        public ElementAxisInfo Width;

        public ElementAxisInfo Height;
    }
}
