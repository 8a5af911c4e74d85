/*
 * Holds the minimum, preferred and maximum size of an element along one axis, as public mutable
 * float fields.
 */
namespace Evtero.Layouts.Elements
{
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
