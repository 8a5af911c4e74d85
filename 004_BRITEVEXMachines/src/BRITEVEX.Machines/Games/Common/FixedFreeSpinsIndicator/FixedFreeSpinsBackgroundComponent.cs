/*
 * Switches the slot and reel backgrounds to their free-spin look at the start of free spins. It
 * does this when free spins resume after recovery and when the
 * StartFreeSpinAfterClosedWelcomePopup event arrives. While started, it also listens for the slot
 * state's StopGeneralFreeSpins.
 */
using Evtero.Events;
using BRITEVEX.Machines.Networking.Constants;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.SlotEventDispatcher;

namespace BRITEVEX.Machines.Slots.Games.Common.FixedFreeSpinsIndicator
{
    public class FixedFreeSpinsBackgroundComponent : FreeSpinsBackgroundComponent
    {
        protected override void OnStart()
        {
            // With neither background object present there is nothing to restyle, so no handlers
            // are attached.
            if (SlotBgObject == null && ReelBgObject == null)
            {
                return;
            }

            StateMachine.FreeSpinRecoveryToFreeSpin.Triggered += OnFreeSpinRecoveryToFreeSpinTriggered;
            GameEnvironment.SlotState.StopGeneralFreeSpins += OnStopFreeSpins;
        }

        protected override void OnStop()
        {
            // Uses the same check as OnStart, so it only detaches handlers that OnStart attached.
            if (SlotBgObject == null && ReelBgObject == null)
            {
                return;
            }

            StateMachine.FreeSpinRecoveryToFreeSpin.Triggered -= OnFreeSpinRecoveryToFreeSpinTriggered;
            GameEnvironment.SlotState.StopGeneralFreeSpins -= OnStopFreeSpins;
        }

        protected override bool HandleEvent(Core.Controllers.Infra.Events.IEvent e)
        {
            // The background is switched here, and the event still goes on to the base handler.
            if (e.IsSimpleEvent("StartFreeSpinAfterClosedWelcomePopup"))
            {
                SetFreeSpinBg();
            }

            return base.HandleEvent(e);
        }

        private void OnFreeSpinRecoveryToFreeSpinTriggered(Event e)
        {
            SetFreeSpinBg();
        }
    }
}
