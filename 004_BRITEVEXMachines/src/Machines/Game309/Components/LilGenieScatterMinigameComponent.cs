/*
 * A scatter minigame component that hands its requestor, session and default bottom panel to
 * ScatterMinigameComponent with true, sets its own win and lose animation durations, and overrides
 * how the scatter result popup is shown.
 */
using System.Threading.Tasks;
using Evtero.Ext;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.UI;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Tournamania.Views;

namespace BRITEVEX.Machines.Slots.Games.Game309
{
    internal class LilGenieScatterMinigameComponent : ScatterMinigameComponent
    {
        private readonly MachinesUIFactory _uiFactory;
        private readonly IOverlayFactory _overlayFactory;

        public LilGenieScatterMinigameComponent(ScatterMinigameRequestorComponent scatterMinigameRequestor, MachinesUIFactory uiFactory, IOverlayFactory overlayFactory, GameSession gameSession, ScatterBottomPanelComponent defaultBottomPanelComponent)
            : base(scatterMinigameRequestor, gameSession, defaultBottomPanelComponent, true)
        {
            _uiFactory = uiFactory;
            _overlayFactory = overlayFactory;
            // These are assigned after the base constructor has run, so they replace any values it
            // may have set.
            _winAnimationDuration = 1500;
            _loseAnimationDuration = 3000;
        }

        protected override Task<OperationResult<SharingPopupResult>> ShowScatterPopup(double totalWin)
        {
            // Builds a LilGenieScatterPopup through the UI factory with the base ResourceManager,
            // switches it to the scatter page and sets the win text formatted with comma grouping
            // and fractional digits. It then shows the popup through the overlay factory,
            // returning a task for its SharingPopupResult.
            return this.CreateAndShowPopup<SharingPopupResult>(_overlayFactory, () =>
                _uiFactory.CreateAndInitialize<LilGenieScatterPopup>(ResourceManager).SetScatterPage()
                    .WithTotalWinText(totalWin.ToCommaSeparatedStringWithFractional()));
        }
    }
}
