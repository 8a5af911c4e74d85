/*
 * Dispatches a popup event id, with optional data, through the slot event dispatcher and by
 * default waits for it; all of its behaviour comes from DispatchEventAndWaitAction.
 */
using BRITEVEX.AnimationActions;
using BRITEVEX.SlotEventDispatcher;

namespace BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent
{
    public class ShowPopupAction : DispatchEventAndWaitAction
    {
        public ShowPopupAction(string eventId, ISlotEventDispatcher slotEventDispatcher, object data = null, 
            bool shouldWait = true, bool doOnEnd = false) : base(eventId, slotEventDispatcher, data, shouldWait, doOnEnd)
        {
        }
    }
}
