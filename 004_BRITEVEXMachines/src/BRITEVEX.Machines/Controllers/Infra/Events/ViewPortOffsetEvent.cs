/*
 * Carries one float offset for the view port, fixed at construction.
 */
using Core.Controllers.Infra.Events;

namespace BRITEVEX.Machines.Controllers.Events
{
    internal class ViewPortOffsetEvent : IEvent
    {
        public readonly float Offset;

        public ViewPortOffsetEvent(float offset)
        {
            Offset = offset;
        }
    }
}
