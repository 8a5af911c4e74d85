/*
 * Replays the multiplier popups for this game when a round is recovered, and builds the multiplier
 * popup with this game's scene element names. On recovery, popups are shown only when the current
 * response's MinigameId equals 2. Creating and showing the popup is handed to CreateAndShowPopup
 * together with the loading overlay factory. The popup's result is returned unchanged.
 */
namespace BRITEVEX.Machines.Slots.Games.Game326
{
    using System.Threading.Tasks;
    using ReelsEngine.BaseGame.StateMachine.States;
    using SYDENOR.Common.UI;
    using SYDENOR.Common.UI.Infra;
    using Shared;
    using Shared.Common.Views.Overlays;
    using Evtero;
    using Evtero.Scene;
    using Networking.Model;
    using UI;
    using UI.GameBottomPanel;
    using Components;
    using Components.MiniGame;
    using Components.MultiLine;
    using Components.Swarm;
    using Components.ProgressPanel;

    internal class PagodaBeautiesProgressPanelPopupsComponent : ProgressPanelPopupsComponent
    {
        /// <summary>
        /// Minigame id that marks the multiplier round: a recovered response with MinigameId 2
        /// replays its popups, and any other id shows nothing here.
        /// </summary>
        private const int MultiplierGame = 2;

        public PagodaBeautiesProgressPanelPopupsComponent(IOverlayFactory loadingOverlayFactory, MachinesUIFactory uiFactory, ScatterMinigameRequestorComponent minigameRequestorComponent, ProgressPanelComponent panel, ProgressPaneldBalanceComponent balanceComponent, PagodaBeautiesProgressPanelBottomPanelComponent bottomPanelComponent) : base(loadingOverlayFactory, uiFactory, minigameRequestorComponent, panel, balanceComponent, bottomPanelComponent)
        {
        }

        /// <summary>
        /// The previous response is not read, so the decision rests only on current.MinigameId.
        /// </summary>
        protected override async void ShowPopupsOnRecovery(SpinResponseEx current, SpinResponseEx previous)
        {
            if (current.MinigameId == MultiplierGame)
            {
                // Because the method is async void, its caller continues as soon as this await
                // yields instead of waiting for the popups to close.
                await ShowPopups(current);
            }
        }

        protected override async Task<OperationResult<SpinMiniGameWinResponse>> ShowMultiplayerPopup(SpinResponseEx current)
        {
            // The popup is built inside a delegate, so CreateAndShowPopup decides when to create
            // it.
            var result = await this.CreateAndShowPopup<SpinMiniGameWinResponse>(
                _loadingOverlayFactory,
                () => _uiFactory.CreateAndInitialize<PagodaBeautiesProgressPanelMultiplierPopup>(ResourceManager)
                    .WithParams(current, _minigameRequestorComponent)
                    .WithNames(new ProgressPopupNameConvention
                    {
                        Button_Text_Pattern = "X{0}",
                        Button_Text_Name = "win_txt",
                        Total_Win_Text = "total_win_txt",
                        Lose_State = "dim",
                    }));
            return result;
        }
    }
}
