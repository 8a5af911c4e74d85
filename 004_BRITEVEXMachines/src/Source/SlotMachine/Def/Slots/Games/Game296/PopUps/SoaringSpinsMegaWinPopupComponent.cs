/*
 * Shows the mega win popup with the larger of the given win amount and the collapsing win of the
 * current MakeRequest response. For example, 500 against a collapsing win of 800 shows 800.
 */
#region using

using System;
using System.Threading.Tasks;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Views.Overlays;
using InvisibleOverlayFactory = BRITEVEX.CommonViews.Overlays.InvisibleOverlayFactory;
using SYDENOR.Common.UI;

#endregion

namespace BRITEVEX.Machines.Slots.Games.Game296
{
    internal class SoaringSpinsMegaWinPopupComponent : MegaWinPopupComponent
    {
        public SoaringSpinsMegaWinPopupComponent(ComponentFactory componentFactory, ControllerFactory controllerFactory, InvisibleOverlayFactory loadingOverlayFactory)
            : base(componentFactory, controllerFactory, loadingOverlayFactory)
        { }

        public override Task ShowPopup(WinType winType, double winAmount, bool canShare, IViewContext viewContext = null)
        {
            // This reads StateMachine.MakeRequest.CurrentResponse directly, so a response must be
            // present whenever the popup is shown.
            var winValueForPopup = Math.Max(winAmount, StateMachine.MakeRequest.CurrentResponse.CollapsingWinAmount);
            return base.ShowPopup(winType, winValueForPopup, canShare, viewContext);
        }
    }
}
