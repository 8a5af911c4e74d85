/*
 * Connects the bet buttons block on the bottom panel to BetManager: a short click steps the bet up
 * or down, a long click jumps to the minimum or maximum, and each action then plays a matching
 * sound through BottomPanelSounds. The constructor builds the panel item, marks bet changing as
 * supported, shows the block and attaches the handlers, and Dispose detaches them. For short
 * clicks, the sound is chosen by comparing the bet before and after the change.
 */
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.Interfaces;
using BRITEVEX.Machines.UI.Panels.BottomPanelItems;

namespace BRITEVEX.Machines.Slots.Components.BottomPanelBlocks
{
    internal class ChangingBetPresenter : IBottomPanelButtonsPresenter
    {
        private readonly IBetChangerButtonsBlock _buttonsBlock;
        private readonly BetManager _betManager;
        private readonly BottomPanelSounds _bottomPanelSounds;

        public BottomPanelItem Item { get; private set; }

        public ChangingBetPresenter(BottomPanelItemFactory factory, IBetChangerButtonsBlock buttonsBlock,
            BetManager betManager, BottomPanelSounds bottomPanelSounds)
        {
            Item = factory.Create(buttonsBlock);

            // The compound OR adds the bet flag and keeps any features already set on the manager.
            betManager.SupportedFeatures |= BRITEVEX.Machines.Features.Bet;

            _buttonsBlock = buttonsBlock;
            _betManager = betManager;
            _bottomPanelSounds = bottomPanelSounds;


            buttonsBlock.Show();

            _buttonsBlock.BetIncreaseClick += OnBetIncreaseClick;
            _buttonsBlock.BetDecreaseClick += OnBetDecreaseClick;

            _buttonsBlock.BetIncreaseLongClick += OnBetIncreaseLongClick;
            _buttonsBlock.BetDecreaseLongClick += OnBetDecreaseLongClick;
        }

        /// <summary>
        /// Removes the same method-group handlers added in the constructor; they compare equal by
        /// target and method, so each subscription is undone. The block is not hidden here.
        /// </summary>
        public void Dispose()
        {
            _buttonsBlock.BetIncreaseClick -= OnBetIncreaseClick;
            _buttonsBlock.BetDecreaseClick -= OnBetDecreaseClick;

            _buttonsBlock.BetIncreaseLongClick -= OnBetIncreaseLongClick;
            _buttonsBlock.BetDecreaseLongClick -= OnBetDecreaseLongClick;
        }

        private void OnBetDecreaseLongClick()
        {
            _betManager.SetMinBet();
            _bottomPanelSounds.OnBetDecreaseLongClick();
        }

        private void OnBetIncreaseLongClick()
        {
            _betManager.SetMaxBet();
            _bottomPanelSounds.OnBetIncreaseLongClick();
        }

        private void OnBetDecreaseClick()
        {
            var oldBet = _betManager.CurrentBet;
            _betManager.DecreaseBet();
            PlayClickSound(oldBet, _betManager.CurrentBet);
        }

        private void OnBetIncreaseClick()
        {
            var oldBet = _betManager.CurrentBet;
            _betManager.IncreaseBet();
            PlayClickSound(oldBet, _betManager.CurrentBet);
        }

        private void PlayClickSound(Bet oldBet, Bet newBet)
        {
            // The sound follows the actual change rather than the button pressed: old 5 and new 2
            // play the decrease sound, while equal values, as when DecreaseBet leaves the bet as
            // it was, fall through to the increase sound.
            if (oldBet.Value > newBet.Value)
                _bottomPanelSounds.OnBetDecreaseClick();
            else
                _bottomPanelSounds.OnBetIncreaseClick();
        }
    }
}
