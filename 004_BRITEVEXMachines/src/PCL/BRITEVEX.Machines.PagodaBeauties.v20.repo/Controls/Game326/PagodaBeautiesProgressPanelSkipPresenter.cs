/*
 * Switches the bottom panel between the skip and spin buttons while the progress bar animates. A
 * start-animation event sets a flag and enables skip, and a stop event clears the flag and enables
 * spin. Pressing skip calls the panel's SkipProgressBarAnimation directly. The bottom panel item's
 * Enable and Disable callbacks change the skip button only while the flag is set. Dispose removes
 * all three subscriptions made in the constructor.
 */
namespace BRITEVEX.Machines.Slots.Games.Game326
{
    using Components.BottomPanelBlocks;
    using Components.BottomPanelBlocks.Interfaces;
    using UI.Panels.BottomPanelItems;

    internal class PagodaBeautiesProgressPanelSkipPresenter : IBottomPanelButtonsPresenter
    {
        private readonly ISpinButton _spinButton;
        private readonly ISkipButton _skipButton;
        private readonly PagodaBeautiesProgressPanelComponent _progressPanel;
        /// <summary>
        /// True from StartProgressBarAnimation until StopProgressBarAnimation; Enable and Disable
        /// act only while it is set.
        /// </summary>
        private bool _isSkipButton;
        
        public BottomPanelItem Item { get; private set; }

        public PagodaBeautiesProgressPanelSkipPresenter(BottomPanelItemFactory factory, PagodaBeautiesProgressPanelComponent progressPanel, ISpinButton spinButton, ISkipButton skipButton)
        {
            // The bottom panel item calls back into Enable and Disable.
            Item = factory.Create(Enable, Disable);

            _spinButton = spinButton;
            _skipButton = skipButton;
            _progressPanel = progressPanel;

            _progressPanel.StartProgressBarAnimation += OnStartProgressBarAnimation;
            _progressPanel.StopProgressBarAnimation += OnStopProgressBarAnimation;
            // Subscribed directly, so a skip press reaches the panel without passing through this
            // presenter.
            _skipButton.Skip += _progressPanel.SkipProgressBarAnimation;
        }

        private void OnStartProgressBarAnimation()
        {
            _isSkipButton = true;
            _skipButton.Enable();
        }

        private void OnStopProgressBarAnimation()
        {
            _isSkipButton = false;
            _spinButton.Enable();
        }

        /// <summary>
        /// While the flag is false this does nothing, so the spin button is left untouched.
        /// </summary>
        private void Enable()
        {
            if (_isSkipButton)
            {
                _skipButton.Enable();
            }
        }

        private void Disable()
        {
            if (_isSkipButton)
            {
                _skipButton.Disable();
            }
        }

        /// <summary>
        /// Without these removals, the panel and the skip button keep referencing this presenter
        /// and keep calling its handlers.
        /// </summary>
        public void Dispose()
        {
            _skipButton.Skip -= _progressPanel.SkipProgressBarAnimation;
            _progressPanel.StartProgressBarAnimation -= OnStartProgressBarAnimation;
            _progressPanel.StopProgressBarAnimation -= OnStopProgressBarAnimation;
        }
    }
}
