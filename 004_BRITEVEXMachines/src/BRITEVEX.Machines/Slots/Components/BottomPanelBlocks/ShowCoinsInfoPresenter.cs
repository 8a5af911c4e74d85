/*
 * Makes a coins info block visible and writes the current bet's value into it once; nothing is
 * subscribed, so later bet changes are not shown and Dispose has nothing to release.
 */
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.Interfaces;
using BRITEVEX.Machines.UI.Panels.BottomPanelItems;

namespace BRITEVEX.Machines.Slots.Components.BottomPanelBlocks
{
    class ShowCoinsInfoPresenter : IBottomPanelInfoPresenter
    {
        public ShowCoinsInfoPresenter(ICoinsInfoBlock infoBlock,BetManager betManager)
        {
            infoBlock.Show();
            infoBlock.SetCoins(betManager.CurrentBet.Value);
        }

        public void Dispose()
        {
        }
    }
}
