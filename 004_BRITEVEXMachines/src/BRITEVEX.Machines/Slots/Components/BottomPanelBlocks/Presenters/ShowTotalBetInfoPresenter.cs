/*
 * Keeps a total-bet info block in step with the bet manager. It writes the value at construction
 * and recomputes it on any bet, line-count or multiplier change. Unlike the bet and lines
 * presenters, it does not call Show on the block. Dispose removes all three handlers.
 */
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.Interfaces;
using BRITEVEX.Machines.UI.Panels.BottomPanelItems;
using BRITEVEX.Shared;
using BRITEVEX.Shared.BottomPanel;

namespace BRITEVEX.Machines.Slots.Components.BottomPanelBlocks
{
    internal class ShowTotalBetInfoPresenter : IBottomPanelInfoPresenter
    {
        private readonly BetManager _betManager;
        private readonly ITotalBetInfoBlock _infoBlock;

        public ShowTotalBetInfoPresenter(ITotalBetInfoBlock infoBlock, BetManager betManager)
        {
            _infoBlock = infoBlock;
            _betManager = betManager;
            SetTotalBet();

            _betManager.BetChanged += OnBetChanged;
            _betManager.LinesChanged += OnLineChanged;
            _betManager.MultiplierChanged += BetManagerOnMultiplierChanged;
        }

        void OnLineChanged(int i, bool a)
        {
            SetTotalBet();
        }

        void OnBetChanged(Bet bet)
        {
            SetTotalBet();
        }

        private void BetManagerOnMultiplierChanged( Multiplier multiplier )
        {
            SetTotalBet();
        }

        public void Dispose()
        {
            _betManager.BetChanged -= OnBetChanged;
            _betManager.LinesChanged -= OnLineChanged;
            _betManager.MultiplierChanged -= BetManagerOnMultiplierChanged;
        }

        private void SetTotalBet()
        {
            // The flag is true when the current bet value is below 1; for example, 0.5 gives true
            // and 1 gives false. The total itself comes from the bet manager.
            _infoBlock.SetTotalBet( _betManager.TotalBet, _betManager.CurrentBet.Value < 1 );
        }
    }
}
