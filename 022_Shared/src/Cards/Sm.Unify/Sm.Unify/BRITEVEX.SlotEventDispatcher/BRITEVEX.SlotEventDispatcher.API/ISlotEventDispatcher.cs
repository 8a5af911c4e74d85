/*
 * Declares two ways to pass an IEvent onward, Dispatch and Bubble, and neither returns a value.
 */
using Core.Controllers.Infra.Events;

namespace BRITEVEX.SlotEventDispatcher
{
    public interface ISlotEventDispatcher
    {
        void Dispatch(IEvent e);
        void Bubble(IEvent e);
    }
}
