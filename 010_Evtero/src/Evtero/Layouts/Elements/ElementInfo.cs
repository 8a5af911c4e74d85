namespace Evtero.Layouts.Elements
{
    /// <summary>What a layout element (or a whole group) asks for: its width and its height.</summary>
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
