/*
 * Shows the free-spin choice popup for minigame id 1 and tracks which wild icon the free spins
 * use. The icon id starts from the start-game response's FreeSpinModeId. After the player picks,
 * it is replaced by the chosen feature's id. Both values are shifted by 12.
 */
namespace BRITEVEX.Machines.Slots.Games.Game326
{
    using Components;
    using Components.ScatterMinigame;
    using Components.ScatterMinigame.FreeSpins;
    using Machines.Networking.Model;
    using Machines.UI;
    using Evtero.Scene;
    using SYDENOR.Common.UI;
    using SYDENOR.Common.UI.Infra;
    using Shared;
    using Shared.Common.Views.Overlays;
    using UI;

    internal class PagodaBeautiesScatterComponent : ScatterComponent
    {
        /// <summary>
        /// Offset from a free-spin feature id to its icon id; for example, feature id 2 becomes
        /// icon 14.
        /// </summary>
        private const int IdToIconShift = 12;
        private const int FreeSpinGame = 1;

        public int FreeSpinWildId { get; private set; } 

        public PagodaBeautiesScatterComponent(ScatterMinigameRequestorComponent minigameRequestorComponent, IOverlayFactory loadingOverlayFactory, MachinesUIFactory uiFactory) : base(minigameRequestorComponent, loadingOverlayFactory, uiFactory)
        {
        }

        protected override void OnStart()
        {
            base.OnStart();

            // Gives the property a value from the current free-spin mode before any popup choice
            // is made.
            FreeSpinWildId = StartGameResponse.FreeSpinModeId + IdToIconShift;
        }

        protected override void ScatterParamedEntered(SpinResponseEx current, SpinResponseEx previous)
        {
            if (current.MinigameId == FreeSpinGame)
            {
                // Any other minigame id skips the popup here.
                ShowScatter<ScatterFreeSpinPopup>(current);
            }
        }

        protected override AbstractScatterPopupScene CreatePopupScene()
        {
            return new PagodaBeautiesScatterFreeSpinPopupScene();
        }

        protected override void ProcessResult(SpinResponseEx currentResponse, OperationResult<ScatterFreeSpinPopupResult> result)
        {
            // Selection indexes ScatterFeatures: choosing index 1 whose Id is 3 sets
            // FreeSpinWildId to 15, and this happens before the base processing runs.
            FreeSpinWildId = result.Result.Response.ScatterFeatures[result.Result.Selection].Id + IdToIconShift;

            base.ProcessResult(currentResponse, result);
        }
    }
}
