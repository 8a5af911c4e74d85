namespace Evtero.Layouts.Elements
{
    /// <summary>What a layout element asks for along one axis: the least, the preferred and the most room.</summary>
    public struct ElementAxisInfo
    {
        public ElementAxisInfo(float minSize, float prefferedSize, float maxSize)
        {
            MinSize = minSize;
            PrefferedSize = prefferedSize;
            MaxSize = maxSize;
        }

        public float MinSize;

        public float PrefferedSize;

        public float MaxSize;
    }
}
