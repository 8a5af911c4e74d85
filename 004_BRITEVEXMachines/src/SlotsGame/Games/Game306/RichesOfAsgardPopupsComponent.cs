/*
 * Supplies the Game306 versions of two progress-panel popups by overriding base hooks, each built
 * through the UI factory inside CreateAndShowPopup with the inherited loading overlay factory.
 */
using System;
using System.Threading.Tasks;
using Evtero;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.ProgressPanel;
using BRITEVEX.Machines.UI;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Views.Overlays;

namespace BRITEVEX.Machines.Slots.Games.Game306
{
    internal class RichesOfAsgardPopupsComponent : ProgressPanelPopupsComponent
    {
        public RichesOfAsgardPopupsComponent(IOverlayFactory loadingOverlayFactory, MachinesUIFactory uiFactory, ScatterMinigameRequestorComponent minigameRequestorComponent,
            ProgressPanelComponent panel, ProgressPaneldBalanceComponent balanceComponent, ProgressPanelBottomPanelComponent bottomPanelComponent)
            : base(loadingOverlayFactory, uiFactory, minigameRequestorComponent, panel, balanceComponent, bottomPanelComponent)
        {
        }

        /// <summary>
        /// Passes the whole spin response, the minigame requestor and the literal 1 to the horn
        /// popup, and hands back whatever result CreateAndShowPopup produces for it.
        /// </summary>
        protected override async Task<OperationResult<SpinMiniGameWinResponse>> ShowMultiplayerPopup(SpinResponseEx current)
        {
            var operationResult = await this.CreateAndShowPopup(_loadingOverlayFactory, () =>
                _uiFactory.CreateAndInitialize<RichesOfAsgardHornPopup>(ResourceManager)
                    .WithParams(current, _minigameRequestorComponent, 1));
            return operationResult;
        }

        /// <summary>
        /// Awaits the end popup so callers resume only after that task finishes; its result is
        /// dropped, and totalWin is passed both alone and as the last formula argument.
        /// </summary>
        protected override async Task ShowFinishPopup(double totalWin, double initPrizePool, int multiplier)
        {
            await this.CreateAndShowPopup(_loadingOverlayFactory, () =>
                    _uiFactory.CreateAndInitialize<RichesOfAsgardEndScatterPopup>(ResourceManager)
                        .WithTotalWin(totalWin)
                        .WithFormula(initPrizePool, multiplier, totalWin));
        }
    }
}
