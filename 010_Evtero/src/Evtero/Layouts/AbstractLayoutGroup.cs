/*
 * Declares a base type whose subclasses report their sizing through an ElementInfo out parameter.
 */
using Evtero.Layouts.Elements;

namespace Evtero.Layouts
{
    public abstract class AbstractLayoutGroup
    {
        public abstract void GetElementInfo(out ElementInfo info);
    }
}
