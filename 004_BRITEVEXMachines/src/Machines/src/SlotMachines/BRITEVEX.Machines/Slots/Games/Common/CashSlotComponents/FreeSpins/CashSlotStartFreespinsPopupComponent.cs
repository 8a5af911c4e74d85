/*
 * Handles the start of free spins. Additional free spins go through the base popup flow. Otherwise
 * no popup is opened here: two events are dispatched, one to show the indicator and one to start
 * free spins, and the state machine resumes at once.
 */
using SYDENOR.Common.View;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Commands;
using BRITEVEX.Machines.Slots.Games.Common.FixedFreeSpinsIndicator;
using BRITEVEX.SlotEventDispatcher;
using Core.Controllers.Infra.Events;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.FreeSpins
{
    public class CashSlotStartFreespinsPopupComponent : FixedStartFreeSpinsPopupComponent
    {
        public CashSlotStartFreespinsPopupComponent(IOverlayFactory loadingOverlayFactory)
            : base(loadingOverlayFactory)
        {
        }

        protected override void OnStartFreespins(SpinResponseEx current, SpinResponseEx previous)
        {
            if (IsAdditionalFreespins(current, previous))
            {
                base.OnStartFreespins(current, previous);
                return;
            }

            new DispatchMultipleEventCommand(GameEnvironment.SlotEventDispatcher,
                    new IEvent[]
                        {
                            new SimpleEventWithId("ShowFreeSpinsIndicator"),
                            new SimpleEventWithId("StartFreeSpinAfterClosedWelcomePopup")
                        })
                    .Execute();

            // Only the non-additional branch reaches this call; the additional-spins branch
            // returns right after the base method.
            StateMachine.Resume();
        }
    }
}
