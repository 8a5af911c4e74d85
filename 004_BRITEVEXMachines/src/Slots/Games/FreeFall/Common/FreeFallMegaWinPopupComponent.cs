/*
 * Mega win popup for the free-fall game, which uses the collapsing win amount instead of the plain
 * win amount. Before base initialization, it subscribes to the state machine's RespinToRegularSpin
 * Finished event. When that transition finishes outside free spins, it shows the popup for the
 * current response with sharing turned on. HandleEvent applies the same free-spin check on the
 * normal path.
 */
using System;
using System.Threading.Tasks;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Views.Overlays;
using InvisibleOverlayFactory = BRITEVEX.CommonViews.Overlays.InvisibleOverlayFactory;

namespace BRITEVEX.Machines.Slots.FreeFallSlot.Components
{
    internal class FreeFallMegaWinPopupComponent : MegaWinPopupComponent
    {
        public FreeFallMegaWinPopupComponent(ComponentFactory componentFactory, ControllerFactory controllerFactory,
            InvisibleOverlayFactory loadingOverlayFactory)
            : base(componentFactory, controllerFactory, loadingOverlayFactory)
        {
        }

        protected override void OnInitialize()
        {
            // The cast throws unless the component's state machine is a FreeFallGameStateMachine
            // of SpinResponseEx.
            var freeFallGameStateMachine = (FreeFallGameStateMachine<SpinResponseEx>) StateMachine;
            freeFallGameStateMachine.RespinToRegularSpin.Finished += RespinToRegularSpinOnTriggered;
            base.OnInitialize();
        }

        public override async Task HandleEvent(SpinResponseEx current, SpinResponseEx previous)
        {
            if (GameEnvironment.SlotState.IsFreespins)
            {
                return;
            }

            // There is no Normal-win check here; the ShowPopup overload returns at once for Normal
            // wins.
            await ShowPopup(current.WinType, current.CollapsingWinAmount, CanShare(current));
        }

        private async void RespinToRegularSpinOnTriggered()
        {
            var currentResponse = StateMachine.MakeRequest.CurrentResponse;
            if (GameEnvironment.SlotState.IsFreespins)
            {
                return;
            }

            // Sharing is passed as true here, without consulting CanShare.
            await ShowPopup(currentResponse.WinType, currentResponse.CollapsingWinAmount, true);
        }
    }
}
