/*
 * Helpers that wrap slot events in DispatchEventAction instances. The postponed-popup action
 * dispatches a new ShowPopupInCustomOrderEvent with doOnEnd defaulting to false, while the
 * start-animation action always passes true.
 */
using BRITEVEX.AnimationActions;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Slots.Components.Composite;
using BRITEVEX.SlotEventDispatcher;

namespace BRITEVEX.Machines.Slots.Games.Common
{
    public static class DispatchEventActionUtils
    {
        public static DispatchEventAction MakeShowPostponedPopup(ISlotEventDispatcher eventDispatcher, bool doOnEnd = false)
        {
            return new DispatchEventAction(eventDispatcher, new ShowPopupInCustomOrderEvent(), doOnEnd);
        }

        public static DispatchEventAction MakeStartGameAnimationCompleteEvent(ISlotEventDispatcher eventDispatcher)
        {
            return new DispatchEventAction(eventDispatcher, StartGameAnimationCompleteEvent.Default, true);
        }
    }
}
