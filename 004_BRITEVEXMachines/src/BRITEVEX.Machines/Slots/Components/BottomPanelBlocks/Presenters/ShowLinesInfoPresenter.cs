/*
 * Keeps a lines info block showing the current line count. The constructor shows the block, writes
 * the count at that moment and subscribes to LinesChanged, and Dispose unsubscribes.
 */
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.Interfaces;
using BRITEVEX.Machines.UI.Panels.BottomPanelItems;
using BRITEVEX.Shared;
using BRITEVEX.Shared.BottomPanel;

namespace BRITEVEX.Machines.Slots.Components.BottomPanelBlocks
{
    internal class ShowLinesInfoPresenter : IBottomPanelInfoPresenter
    {
        private readonly ILinesInfoBlock _infoBlock;
        private readonly BetManager _betManager;

        public ShowLinesInfoPresenter(ILinesInfoBlock infoBlock, BetManager betManager)
        {
            _infoBlock = infoBlock;
            _betManager = betManager;
            _infoBlock.Show();
            _infoBlock.SetLines(betManager.CurrentLines);

            _betManager.LinesChanged += OnLineChanged;
        }

        /// <summary>
        /// Updates on silent changes too, since the second argument is ignored.
        /// </summary>
        void OnLineChanged(int i, bool a)
        {
            _infoBlock.SetLines(i);
        }

        public void Dispose()
        {
            _betManager.LinesChanged -= OnLineChanged;
        }
    }
}
