/*
 * Acts as the default condition source. Both checks return false, so custom events are ignored and
 * Stop takes the resume path.
 */
using Core.Controllers.Infra.Events;
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.Components.Composite
{
    public class PostponedConditionComponent : SlotComponentBase
    {
        public virtual bool ShouldHandleCustomEvent(IEvent e)
        {
            return false;
        }

        public virtual bool ShouldHandleStateMachineEvent(SpinResponseEx current, SpinResponseEx previous)
        {
            return false;
        }
    }
}
