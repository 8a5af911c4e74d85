/*
 * Shows the composite total bet in the bottom panel's total bet block. The text is set once in the
 * constructor and again on each CompositeTotalBetChanged event, until Dispose unsubscribes.
 */
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.Interfaces;
using BRITEVEX.Machines.Slots.Games.Common.CompositeTotalBet.Contracts;
using BRITEVEX.Machines.UI.Panels.BottomPanelItems;

namespace BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.FeatureBet
{
    public class FeatureBetTotalBetInfoPresenter : IBottomPanelInfoPresenter
    {
        private readonly ITotalBetInfoBlock _infoBlock;
        private readonly BetManager _betManager;
        private readonly ICompositeTotalBet _compositeTotalBet;

        public FeatureBetTotalBetInfoPresenter(ITotalBetInfoBlock infoBlock, BetManager betManager, ICompositeTotalBet compositeTotalBet)
        {
            _infoBlock = infoBlock;
            _betManager = betManager;
            _compositeTotalBet = compositeTotalBet;
            _compositeTotalBet.CompositeTotalBetChanged += CompositeTotalBetOnCompositeTotalBetChanged;
            // The subscription is made before the first update, so a change raised from this point
            // on is also shown.
            SetTotalBet();
        }

        private void CompositeTotalBetOnCompositeTotalBetChanged()
        {
            SetTotalBet();
        }

        public void Dispose()
        {
            _compositeTotalBet.CompositeTotalBetChanged -= CompositeTotalBetOnCompositeTotalBetChanged;
        }

        private void SetTotalBet()
        {
            // The second argument is true only when the current bet value is below 1, so 0.5 gives
            // true and 1 gives false.
            _infoBlock.SetTotalBetInfoText(_compositeTotalBet.CurrentTotalBet, _betManager.CurrentBet.Value < 1);
        }
    }
}
