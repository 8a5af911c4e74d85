/*
 * Builds the Camelot end-of-free-spins popup from the final response. The previous response
 * decides whether the last spin was the gift spin. The popup gets callbacks that credit the
 * balance and update the bottom-panel total, the chosen multiplier, the sword animator, the
 * unmultiplied total win and the spin count.
 */
using SYDENOR.Common.SocialNetwork;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
using BRITEVEX.Machines.UI;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;

namespace BRITEVEX.Machines.Slots.Games.Game42
{
    internal class CamelotEndFreeSpinPopupComponent : EndFreespinPopupComponent
    {
        private readonly MachinesUIFactory _machinesUiFactory;
        private readonly CamelotBalanceComponent _balanceComponent;
        private readonly CamelotBottomPanelComponent _bottomPanel;
        private readonly CamelotSwordIndicatorComponent _swordIndicatorComponent;

        public CamelotEndFreeSpinPopupComponent(
            GameSession gameSession,
            ControllerFactory controllerFactory,
            UIFactory uiFactory,
            CommandFactory commandFactory,
            MachinesUIFactory machinesUIFactory,
            IOverlayFactory loadingOverlayFactory,
            MachinesEventAggregator machinesEventAggregator,
            MegaWinPopupComponent megaWinComponent,
            ISocialNetwork socialNetwork,
            CamelotBalanceComponent balanceComponent,
            CamelotBottomPanelComponent bottomPanel,
            MachinesUIFactory machinesUiFactory,
            CamelotSwordIndicatorComponent swordIndicatorComponent)
            : base(gameSession, controllerFactory, uiFactory, commandFactory, machinesUIFactory, loadingOverlayFactory, machinesEventAggregator, megaWinComponent, socialNetwork)
        {
            _balanceComponent = balanceComponent;
            _bottomPanel = bottomPanel;
            _machinesUiFactory = machinesUiFactory;
            _swordIndicatorComponent = swordIndicatorComponent;
        }

        protected override Popup<Evtero.Unit> CreatePopup(SpinResponseEx current)
        {
            var previousResponse = StateMachine.MakeRequest.PreviousResponse;
            var spinResult = current.AsNre().spinResult;
            // The last spin counts as the gift spin when the previous response's free-spin count
            // equals its gift count.
            var isLastSpinWasGift = previousResponse.FreeSpins.Count == previousResponse.GiftFreeSpins;
            // For the gift spin the gift win is used directly. Otherwise the amount is divided
            // back by its multiplier, because the popup multiplies again. Example: freeSpinsAmount
            // 300 with multiplier 3 gives 100.
            var overallWin = isLastSpinWasGift ? spinResult.giftFreeSpinsWin : CamelotUtils.ToFreeSpinAmount(spinResult.freeSpinsAmount, spinResult.freeSpinsMultiplier);
            // Adds the bonus stored by CamelotBalanceComponent on the gift spin; it is 0 when none
            // was stored.
            overallWin += CamelotUtils.BonusAmountOnLastFreeSpin;

            var overallSpins = isLastSpinWasGift ? spinResult.previousTotalGiftSpins : current.TotalFreeSpins;
            // A gift spin always uses choice 1; otherwise the player's last scatter choice is
            // used, which indexes the popup's three placeholders.
            var choice = isLastSpinWasGift ? 1 : previousResponse.LastScatterChoose;

            // WithParams runs before WithTotalWin because the popup reads the multiplier there.
            // The two callbacks receive the multiplied total when the finish animation runs.
            return _machinesUiFactory.CreateAndInitialize<CamelotEndFreeSpinPopup>(ResourceManager)
                .WithUpdateFunc(_balanceComponent.AddBalanceManually, _bottomPanel.SetTotalWin)
                .WithParams(choice, current.FreeSpinsMultiplier, isLastSpinWasGift)
                .WithAnimator(_swordIndicatorComponent.SwordAnimator)
                .WithTotalWin(overallWin)
                .WithSpinsWin(overallSpins);
        }
    }
}
