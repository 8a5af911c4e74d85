/*
 * Connects the multiplier increase and decrease buttons to BetManager. The constructor marks
 * multiplier support on BetManager, shows the block and subscribes to its four click events. A
 * short click steps the multiplier and picks a sound by comparing old and new values. A long click
 * jumps to the maximum or minimum. Dispose removes the four handlers.
 */
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.Interfaces;
using BRITEVEX.Machines.UI.Panels.BottomPanelItems;

namespace BRITEVEX.Machines.Slots.Components.BottomPanelBlocks
{
    internal class ChangingMultiplierPresenter : IBottomPanelButtonsPresenter
    {
        private readonly IMultiplierChangerButtonsBlock _buttonsBlock;

        private readonly BetManager _betManager;
        private readonly BottomPanelSounds _bottomPanelSounds;

        public ChangingMultiplierPresenter(BottomPanelItemFactory factory,
            IMultiplierChangerButtonsBlock buttonsBlock,
            BetManager betManager,
            BottomPanelSounds bottomPanelSounds)
        {
            Item = factory.Create(buttonsBlock);

            // Adds the multiplier flag to the features BetManager reports, keeping any flags
            // already set.
            betManager.SupportedFeatures |= BRITEVEX.Machines.Features.Multiplier;
            _buttonsBlock = buttonsBlock;
            _betManager = betManager;
            _bottomPanelSounds = bottomPanelSounds;

            // The block is shown once at construction.
            buttonsBlock.Show();
            _buttonsBlock.MultiplierIncreaseClick += OnIncreaseClick;
            _buttonsBlock.MultiplierDecreaseClick += OnDecreaseClick;
            _buttonsBlock.MultiplierIncreaseLongClick += OnIncreaseLongClick;
            _buttonsBlock.MultiplierDecreaseLongClick += OnDecreaseLongClick;
        }

        public void Dispose()
        {
            _buttonsBlock.MultiplierIncreaseClick -= OnIncreaseClick;
            _buttonsBlock.MultiplierDecreaseClick -= OnDecreaseClick;
            _buttonsBlock.MultiplierIncreaseLongClick -= OnIncreaseLongClick;
            _buttonsBlock.MultiplierDecreaseLongClick -= OnDecreaseLongClick;
        }

        private void OnIncreaseLongClick()
        {
            // A long press sets the multiplier to its maximum instead of stepping it.
            _betManager.SetMaxMultiplier();
            _bottomPanelSounds.OnMultiplierIncreaseLongClick();
        }

        private void OnDecreaseLongClick()
        {
            _betManager.SetMinMultiplier();
            _bottomPanelSounds.OnMultiplierDecreaseLongClick();
        }

        private void OnDecreaseClick()
        {
            // The value is read before the change so the sound can follow the actual direction.
            var oldValue = _betManager.CurrentMultiplier;
            _betManager.DecreaseMultiplier();
            PlayClickSound(oldValue, _betManager.CurrentMultiplier);
        }

        private void OnIncreaseClick()
        {
            var oldValue = _betManager.CurrentMultiplier;
            _betManager.IncreaseMultiplier();
            PlayClickSound(oldValue, _betManager.CurrentMultiplier);
        }

        private void PlayClickSound(Multiplier oldValue, Multiplier newValue)
        {
            // Only a drop in Value plays the decrease sound. If the value does not change, for
            // example a decrease at the minimum where old 1 and new 1 are equal, the increase
            // sound plays.
            if (oldValue.Value > newValue.Value)
            {
                _bottomPanelSounds.OnMultiplierDecreaseClick();
            }
            else
            {
                _bottomPanelSounds.OnMultiplierIncreaseClick();
            }
        }

        public BottomPanelItem Item { get; private set; }
    }
}
