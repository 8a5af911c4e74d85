/*
 * Wires the line-count buttons block to BetManager: a short click calls IncreaseLines or
 * DecreaseLines, a long click jumps to the minimum or maximum, and each action is followed by a
 * sound from BottomPanelSounds. Construction creates the panel item, adds the lines flag to the
 * manager's supported features, shows the block and subscribes to its four events, and Dispose
 * unsubscribes them. For short clicks, the sound is picked by comparing the line count before and
 * after the call.
 */
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.Interfaces;
using BRITEVEX.Machines.UI.Panels.BottomPanelItems;

namespace BRITEVEX.Machines.Slots.Components.BottomPanelBlocks
{
    internal class ChangingLinesPresenter : IBottomPanelButtonsPresenter
    {
        private readonly ILinesChangerButtonsBlock _buttonsBlock;
        private readonly BetManager _betManager;
        private readonly BottomPanelSounds _bottomPanelSounds;

        public BottomPanelItem Item { get; private set; }

        public ChangingLinesPresenter(BottomPanelItemFactory factory, ILinesChangerButtonsBlock buttonsBlock, 
            BetManager betManager, BottomPanelSounds bottomPanelSounds)
        {
            Item = factory.Create(buttonsBlock);

            // The OR keeps the flags already set on the manager and adds only the lines flag.
            betManager.SupportedFeatures |= BRITEVEX.Machines.Features.Lines;

            _buttonsBlock = buttonsBlock;
            _betManager = betManager;
            _bottomPanelSounds = bottomPanelSounds;

            buttonsBlock.Show();

            _buttonsBlock.LinesIncreaseClick += OnLinesIncreaseClick;
            _buttonsBlock.LinesDecreaseClick += OnLinesDecreaseClick;

            _buttonsBlock.LinesIncreaseLongClick += OnLinesIncreaseLongClick;
            _buttonsBlock.LinesDecreaseLongClick += OnLinesDecreaseLongClick;
        }

        public void Dispose()
        {
            _buttonsBlock.LinesIncreaseClick -= OnLinesIncreaseClick;
            _buttonsBlock.LinesDecreaseClick -= OnLinesDecreaseClick;

            _buttonsBlock.LinesIncreaseLongClick -= OnLinesIncreaseLongClick;
            _buttonsBlock.LinesDecreaseLongClick -= OnLinesDecreaseLongClick;
        }

        private void OnLinesIncreaseLongClick()
        {
            _betManager.SetMaxLines(false);
            _bottomPanelSounds.OnLineIncreaseLongClick();
        }

        private void OnLinesDecreaseLongClick()
        {
            _betManager.SetMinLines();
            _bottomPanelSounds.OnLineDecreaseLongClick();
        }

        private void OnLinesDecreaseClick()
        {
            // The count is read before DecreaseLines so that PlayClickSound can compare it with
            // the result.
            var oldLines = _betManager.CurrentLines;
            _betManager.DecreaseLines();
            PlayClickSound(oldLines, _betManager.CurrentLines);
        }

        private void OnLinesIncreaseClick()
        {
            var oldLines = _betManager.CurrentLines;
            _betManager.IncreaseLines();
            PlayClickSound(oldLines, _betManager.CurrentLines);
        }

        private void PlayClickSound(int oldLines, int newLines)
        {
            // With counts 10 then 9 the decrease sound plays; if the call leaves the count
            // unchanged, the comparison is false and the increase sound plays.
            if (oldLines > newLines)
                _bottomPanelSounds.OnLineDecreaseClick();
            else
                _bottomPanelSounds.OnLineIncreaseClick();
        }
    }
}
