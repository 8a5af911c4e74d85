using Evtero.Layouts.Elements;

namespace Evtero.Layouts
{
    /// <summary>A group's layout seen as one element: what the group asks for, worked out from its elements.</summary>
    public abstract class AbstractLayoutGroup
    {
        /// <summary>The group's width and height: the least, preferred and most room its elements and spacing take.</summary>
        public abstract void GetElementInfo(out ElementInfo info);
    }
}
