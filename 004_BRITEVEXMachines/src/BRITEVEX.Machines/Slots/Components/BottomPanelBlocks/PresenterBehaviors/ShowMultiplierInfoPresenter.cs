/*
 * Shows the current bet multiplier in an info block and keeps it current: the constructor makes
 * the block visible, writes the multiplier's value once, then subscribes to
 * BetManager.MultiplierChanged so that each change rewrites the value until Dispose unsubscribes.
 */
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.Interfaces;
using BRITEVEX.Machines.UI.Panels.BottomPanelItems;

namespace BRITEVEX.Machines.Slots.Components.BottomPanelBlocks
{
    class ShowMultiplierInfoPresenter : IBottomPanelInfoPresenter
    {
        private readonly IMultiplierInfoBlock _infoBlock;
        private readonly BetManager _betManager;

        public ShowMultiplierInfoPresenter(IMultiplierInfoBlock infoBlock, BetManager betManager)
        {
            _infoBlock = infoBlock;
            _betManager = betManager;

            _infoBlock.Show();
            _infoBlock.SetMultiplier(betManager.CurrentMultiplier.Value);
            // Subscribing after the first SetMultiplier means the block already shows a value
            // before any change arrives.
            _betManager.MultiplierChanged += OnMultiplierChanged;
        }

        private void OnMultiplierChanged(Multiplier multiplier)
        {
            _infoBlock.SetMultiplier(multiplier.Value);
        }

        public void Dispose()
        {
            _betManager.MultiplierChanged -= OnMultiplierChanged;
        }
    }
}
