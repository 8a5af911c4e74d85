/*
 * Camelot free-spin indicator. It reports the remaining count, minus gift spins during regular
 * free spins, mirrors every update and hide to the sword indicator, and hides only when
 * EndOfFreeSpins is exited rather than entered.
 */
using Core.Controllers.Infra.Events;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game42
{
    internal class CamelotFreeSpinIndicatorComponent : FreeSpinsIndicatorComponent
    {
        private readonly CamelotSwordIndicatorComponent _swordIndicatorComponent;

        public CamelotFreeSpinIndicatorComponent(CamelotSwordIndicatorComponent swordIndicatorComponent)
        {
            _swordIndicatorComponent = swordIndicatorComponent;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // Swaps the base hide subscription from entering to exiting EndOfFreeSpins, so the
            // indicator stays visible while that state runs.
            StateMachine.EndOfFreeSpins.Entered -= HideIndicator;
            StateMachine.EndOfFreeSpins.Exited += HideIndicator;
        }

        protected override void UpdateIndicator(SpinResponseEx response)
        {
            if (!GameEnvironment.SlotState.IsFreespins)
            {
                return;
            }

            var freeSpinsCount = response.FreeSpins.Count;

            if (CamelotUtils.IsRegularFreespins)
            {
                // Example: 10 free spins with 3 gift spins reports 7.
                freeSpinsCount -= response.GiftFreeSpins;
            }
            DispatchBubblingEvent(new OnFreeSpinEvent(freeSpinsCount));

            _swordIndicatorComponent.UpdateIndicator(response);
        }

        protected override void HideIndicator()
        {
            base.HideIndicator();

            _swordIndicatorComponent.HideIndicator();
        }
    }
}
