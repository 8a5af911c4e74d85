/*
 * Keeps a bet info block showing the current bet value. The constructor shows the block, writes
 * the bet at that moment and subscribes to BetChanged, and Dispose unsubscribes.
 */
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.Interfaces;
using BRITEVEX.Machines.UI.Panels.BottomPanelItems;
using BRITEVEX.Shared;
using BRITEVEX.Shared.BottomPanel;

namespace BRITEVEX.Machines.Slots.Components.BottomPanelBlocks
{
    internal class ShowBetInfoPresenter : IBottomPanelInfoPresenter
    {
        private readonly IBetInfoBlock _infoBlock;
        private readonly BetManager _betManager;

        public ShowBetInfoPresenter(IBetInfoBlock infoBlock, BetManager betManager)
        {
            _infoBlock = infoBlock;
            _betManager = betManager;
            _infoBlock.Show();
            _infoBlock.SetBet(betManager.CurrentBet.Value);

            _betManager.BetChanged += OnBetChanged;
        }

        private void OnBetChanged(Bet bet)
        {
            _infoBlock.SetBet(bet.Value);
        }

        /// <summary>
        /// Must be called to detach from the bet manager, whose event otherwise keeps a reference
        /// to this presenter.
        /// </summary>
        public void Dispose()
        {
            _betManager.BetChanged -= OnBetChanged;
        }
    }
}
