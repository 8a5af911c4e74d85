/*
 * A base class for slot start popups; subclasses call NotifyStartGameAnimationComplete to dispatch
 * the default start-animation-complete event through the slot event dispatcher.
 */
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Slots.Games.Common.Commands;

namespace BRITEVEX.Machines.Slots.Components.PopupsComponents
{
    public class BaseStartSlotPopupComponent : SlotComponentBase
    {
        protected void NotifyStartGameAnimationComplete()
        {
            var command = new DispatchEventCommand(GameEnvironment.SlotEventDispatcher, StartGameAnimationCompleteEvent.Default);
            command.Execute();
        }
    }
}
