/*
 * Bet selection popup for the fortune-reel game. It is shown automatically only when the total bet
 * is below the second bet-range value. It also opens on request from the info button. Choosing the
 * second button sets that range value directly as the total bet.
 */
using SYDENOR.Common.View;
using BRITEVEX.Machines.Slots.Games.Common.BetRanges.Contracts;
using BRITEVEX.Machines.Slots.Games.Common.BetSelection;
using BRITEVEX.Machines.Slots.Games.Common.CompositeTotalBet.Contracts;
using Core.Controllers.Infra.Events;
using BRITEVEX.Contracts.Balance;
using BRITEVEX.SlotEventDispatcher;

namespace BRITEVEX.Machines.Slots.Games.Common.FortuneReelSlotComponents.BetSelection
{
    public class FortuneReelBetSelectionPopupComponent : BetSelectionWithFeatureBetPopupComponent
    {
        /// <summary>
        /// Set when the info button opens the popup. It is cleared on the next
        /// AdditionalCheckPassed.
        /// </summary>
        private bool _showPopupByInfoButton;

        public FortuneReelBetSelectionPopupComponent(IOverlayFactory loadingOverlayFactory, BetCalculator betCalculator, BetManager betManager, IBalanceProvider balanceProvider, IBetRange betRange, ICompositeTotalBet compositeTotalBet)
            : base(loadingOverlayFactory, betCalculator, betManager, balanceProvider, betRange, compositeTotalBet)
        {
        }

        protected override bool HandleEvent(IEvent e)
        {
            if (e.IsSimpleEvent("ShowStartBetChoosePopupEvent"))
            {
                // Set before ProcessShowPopup, so the check it runs can see the request and let
                // the popup through.
                _showPopupByInfoButton = true;
                ProcessShowPopup();
                return false;
            }
            return base.HandleEvent(e);
        }

        protected override bool AdditionalCheckPassed()
        {
            // One-shot: the request is used up here, and later checks fall back to the bet
            // threshold.
            if (_showPopupByInfoButton)
            {
                _showPopupByInfoButton = false;
                return true;
            }
            _showPopupByInfoButton = false;

            // Example: with range values {1, 5, 20} and a total bet of 3, the popup shows. At 5 or
            // above it does not. At least two range values must exist.
            return BetManager.TotalBet < BetRange.BetRangeInfos[1];
        }

        protected override DefaultBetSelectionPopup CreateAndInitializePopup()
        {
            var betRangeData = GetBetRangeData();
            // The popup is created from a scene file, configured with the end-button animation,
            // and started with the current range data.
            return MachinesUIFactory.CreateAndInitialize<FortuneReelBetSelectionPopup>("slot/popups/chooseBet/scene.object")
                .WithEndButtonAnim(WithEndButtonAnim)
                .StartAnimation(betRangeData);
        }

        protected override bool IsActiveBetRange(double minTotalBet, double compositeMinTotalBet)
        {
            // Every range counts as active, whatever the minimum bets are.
            return true;
        }

        protected override double GetTotalBetForSettingViaBetCalculator(int selectedButtonIndex)
        {
            // Index 1 uses the configured range value directly. Other indexes go through the base
            // calculator.
            return selectedButtonIndex == 1 ? BetRange.BetRangeInfos[selectedButtonIndex] : base.GetTotalBetForSettingViaBetCalculator(selectedButtonIndex);
        }
    }
}
