/*
 * Alternates one bottom-panel slot between spin and stop buttons in response to reel state events.
 * A spin request disables it as spin, a spin response enables it as stop, an immediate stop
 * disables it as stop, and the end of spins or idle enables it as spin again. Button presses
 * publish Spin or Stop on the event aggregator and then play a click sound.
 */
using Evtero;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.Interfaces;
using BRITEVEX.Machines.UI.Panels.BottomPanelItems;

namespace BRITEVEX.Machines.Slots.Components.BottomPanelBlocks
{
    public class SpinStopPresenter : IBottomPanelButtonsPresenter
    {
        private readonly ISpinButton _spinButton;
        private readonly IStopButton _stopButton;
        private readonly IReelStateProvider _reelStateProvider;
        private readonly BottomPanelSounds _bottomPanelSounds;
        private readonly MachinesEventAggregator _eventAggregator;
        /// <summary>
        /// Chooses which button EnableButton and DisableButton act on; each Enable or Disable call
        /// sets it before touching the item.
        /// </summary>
        private bool _isSpinButton = true;

        protected MachinesEventAggregator EventAggregator => _eventAggregator;

        public SpinStopPresenter(BottomPanelItemFactory factory, ISpinButton spinButton,
            IStopButton stopButton, IReelStateProvider reelStateProvider,
            BottomPanelSounds bottomPanelSounds,MachinesEventAggregator eventAggregator)
        {
            // The item's callbacks are EnableButton and DisableButton, so item state is applied to
            // the selected button.
            Item = factory.Create(EnableButton, DisableButton);
            _spinButton = spinButton;
            _stopButton = stopButton;
            _reelStateProvider = reelStateProvider;
            _bottomPanelSounds = bottomPanelSounds;
            _eventAggregator = eventAggregator;

            _spinButton.Spin += OnSpin;
            _stopButton.Stop += OnStop;
            _reelStateProvider.StartSpins += OnSpinRequest;
            _reelStateProvider.SpinResponse += OnSpinResponse;
            _reelStateProvider.EndSpins += OnEndSpins;
            _reelStateProvider.ImmediatelyStop += OnImmediatelyStop;
            _reelStateProvider.StartIdle += OnStartIdle;

            // The spin button starts enabled without going through the item.
            _spinButton.Enable();
        }

        public void Dispose()
        {
            _spinButton.Spin -= OnSpin;
            _stopButton.Stop -= OnStop;
            _reelStateProvider.StartSpins -= OnSpinRequest;
            _reelStateProvider.SpinResponse -= OnSpinResponse;
            _reelStateProvider.EndSpins -= OnEndSpins;
            _reelStateProvider.ImmediatelyStop -= OnImmediatelyStop;
        }

        protected virtual void OnStartIdle()
        {
            Enable(true);
        }

        private void OnImmediatelyStop()
        {
            // After an immediate stop, the stop button stays disabled until the end of spins or
            // idle switches back to spin.
            Disable(false);
        }

        protected virtual void OnEndSpins()
        {
            Enable(true);
        }

        protected virtual void OnSpinResponse(SpinResponseEx spinResponseEx)
        {
            // Any response, whatever its content, enables the stop button; subclasses may override
            // this.
            Enable(false);
        }

        private void OnSpinRequest()
        {
            Disable(true);
        }

        private void OnSpin()
        {
            _eventAggregator.Spin.OnNext(Unit.Nothing);
            _bottomPanelSounds.OnSpinClick();
        }

        private void OnStop()
        {
            _eventAggregator.Stop.OnNext(Unit.Nothing);
            _bottomPanelSounds.OnStopClick();
        }

        /// <summary>
        /// Protected so subclasses can choose the button and enable or disable the item from their
        /// own overrides.
        /// </summary>
        protected void Enable(bool spinButton)
        {
            _isSpinButton = spinButton;
            Item.Enable();
        }

        protected void Disable(bool spinButton)
        {
            _isSpinButton = spinButton;
            Item.Disable();
        }

        private void EnableButton()
        {
            if (_isSpinButton)
            {
                _spinButton.Enable();
            }
            else
            {
                _stopButton.Enable();
            }

        }

        private void DisableButton()
        {
            if (_isSpinButton)
            {
                _spinButton.Disable();
            }
            else
            {
                _stopButton.Disable();
            }
        }

        public BottomPanelItem Item { get; private set; }
    }
}
