/*
 * Keeps the free-spin counter in step with the state machine. It refreshes on entering or leaving
 * the free-spin, gift-spin, recovery and request states, and hides the counter at free-spin end,
 * on a stop into bonus, and while gift or free spins are beginning.
 */
using Core.Controllers.Infra.Events;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game46 {
    internal class WildLuckFreeSpinsIndicatorComponent : FreeSpinsIndicatorComponent {
        protected override void OnInitialize() {
            StateMachine.BeginFreeSpins.ParamedExited += (c, a) => UpdateIndicator(c);
            StateMachine.FreeSpinRecovery.ParamedEntered += (c, a) => UpdateIndicator(c);
            StateMachine.GiftSpinRecovery.ParamedEntered += (c, a) => UpdateIndicator(c);
            StateMachine.MakeRequest.ParamedEntering += (c, a) => UpdateIndicator(c);

            StateMachine.FreeSpin.ParamedEntered += UpdateIndicator;
            StateMachine.GiftSpin.ParamedEntered += UpdateIndicator;
            StateMachine.BonusToFreeSpin.Triggered += a => UpdateIndicator(StateMachine.BonusToFreeSpin.CurrentResponse);
            StateMachine.BonusToGiftSpin.Triggered += a => UpdateIndicator(StateMachine.BonusToGiftSpin.CurrentResponse);
            StateMachine.BonusToBeginGiftSpin.Triggered += a => UpdateIndicator(StateMachine.BonusToGiftSpin.CurrentResponse);
            StateMachine.EndOfFreeSpins.Entered += HideIndicator;

            StateMachine.StopToBonus.Triggered += a => { HideIndicator(); };

            // Hidden on entry to BeginGiftSpins and refreshed on its exit, so no stale count shows
            // in between.
            StateMachine.BeginGiftSpins.Entered += HideIndicator;
            StateMachine.BeginGiftSpins.ParamedExited += (c, a) => UpdateIndicator(c);

            StateMachine.BeginFreeSpins.Entering += HideIndicator;
        }

        /// <summary>
        /// Does nothing outside free spins. During regular free spins it subtracts gift spins from
        /// the count, so a Count of 12 with 5 GiftFreeSpins shows 7. Otherwise it shows the full
        /// count.
        /// </summary>
        protected override void UpdateIndicator(SpinResponseEx response) {
            if (!GameEnvironment.SlotState.IsFreespins) {
                return;
            }

            var freeSpinsLeft = response.FreeSpins.Count;
            if (GameEnvironment.SlotState.IsRegularFreespins) {
                freeSpinsLeft -= response.GiftFreeSpins;
            }
            DispatchBubblingEvent(new OnFreeSpinEvent(freeSpinsLeft));
        }
    }
}
