/*
 * Switches one bottom-panel slot between a spin button and a skip button as the reels change
 * state. A spin request disables the slot with the spin button selected. The end of spins and idle
 * enable it again, with the skip button selected when the last response has win lines. Clicks play
 * a sound and publish Spin or Stop on the event aggregator. The first time the skip button is
 * enabled outside free spins and autospin, a max-bet tooltip is shown, and only once per
 * presenter.
 */
using Evtero;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.Interfaces;
using BRITEVEX.Machines.UI.Panels.BottomPanelItems;

namespace BRITEVEX.Machines.Slots.Components.BottomPanelBlocks
{
    public class SpinSkipPresenter : IBottomPanelButtonsPresenter
    {
        private readonly ISpinButton _spinButton;
        private readonly ISkipButton _skipButton;
        private readonly IReelStateProvider _reelStateProvider;
        private readonly BottomPanelSounds _bottomPanelSounds;
        /// <summary>
        /// Last response from SpinResponse or SetResponse; OnEndSpins and the tooltip rule read it.
        /// </summary>
        private SpinResponseEx _currentResponse;
        private readonly MaxBetTooltipBlock _tooltip;
        private readonly MachinesEventAggregator _eventAggregator;
        private bool _isTooltipShowed;
        private bool _isAutospin;
        /// <summary>
        /// Selects which of the two buttons EnableButton and DisableButton act on.
        /// </summary>
        private bool _isSpinButton = true;

        public SpinSkipPresenter(BottomPanelItemFactory factory, ISpinButton spinButton,
            ISkipButton skipButton, IReelStateProvider reelStateProvider,
            BottomPanelSounds bottomPanelSounds, MaxBetTooltipBlock tooltip,MachinesEventAggregator eventAggregator)
        {
            // The factory-made item is given EnableButton and DisableButton, so enabling or
            // disabling the item reaches whichever button _isSpinButton selects.
            Item = factory.Create(EnableButton, DisableButton);
            _spinButton = spinButton;
            _skipButton = skipButton;
            _reelStateProvider = reelStateProvider;
            _bottomPanelSounds = bottomPanelSounds;
            _tooltip = tooltip;
            _eventAggregator = eventAggregator;

            _spinButton.Spin += OnSpin;
            _skipButton.Skip += OnSkip;
            _reelStateProvider.StartSpins += OnSpinRequest;
            _reelStateProvider.SpinResponse += OnSpinResponse;
            _reelStateProvider.EndSpins += OnEndSpins;
            _reelStateProvider.StartIdle += OnStartIdle;
            _reelStateProvider.StartAutospins += OnStartAutospins;
            _reelStateProvider.StopAutospins += OnStopAutospins;

            _spinButton.Enable();
        }

        private void OnSpinRequest()
        {
            Disable(true);
        }

        private void OnSpinResponse(SpinResponseEx spinResponseEx)
        {
            _currentResponse = spinResponseEx;
        }

        /// <summary>
        /// Lets the owning component supply a response from outside the SpinResponse event before
        /// it calls OnEndSpins.
        /// </summary>
        public void SetResponse(SpinResponseEx spinResponseEx)
        {
            OnSpinResponse(spinResponseEx);
        }

        public void OnEndSpins()
        {
            if (_currentResponse == null)
                return;

            // With win lines the skip button is enabled. With free spins and no win lines nothing
            // is enabled, so the slot stays disabled from the spin request. Otherwise the spin
            // button returns.
            if (_currentResponse.WinLines.Count > 0)
            {
                Enable(false);
            }
            else if (_currentResponse.FreeSpins.Count > 0)
            {

            }
            else
            {
                Enable(true);
            }
        }

        private void OnStartIdle()
        {
            Enable(true);
        }

        private void OnStartAutospins()
        {
            _isAutospin = true;
        }

        private void OnStopAutospins()
        {
            _isAutospin = false;
        }

        public void Dispose()
        {
            _spinButton.Spin -= OnSpin;
            _skipButton.Skip -= OnSkip;
            _reelStateProvider.StartSpins -= OnSpinRequest;
            _reelStateProvider.SpinResponse -= OnSpinResponse;
            _reelStateProvider.EndSpins -= OnEndSpins;
            _reelStateProvider.StartAutospins -= OnStartAutospins;
            _reelStateProvider.StopAutospins -= OnStopAutospins;
            _tooltip.Dispose();
        }

        private void OnSpin()
        {
            _bottomPanelSounds.OnSpinClick();
            _eventAggregator.Spin.OnNext(Unit.Nothing);
        }

        private void OnSkip()
        {
            // Disabling before publishing Stop leaves the slot disabled, with the spin button
            // selected, until the end of spins or idle enables it again.
            Disable(true);
            _bottomPanelSounds.OnStopClick();
            _eventAggregator.Stop.OnNext(Unit.Nothing);
        }

        private void Enable(bool spinButton)
        {
            _isSpinButton = spinButton;
            Item.Enable();
            // The tooltip appears only for the skip button, only with a response whose free spins
            // have not begun, and only while autospin is off.
            if (!_isSpinButton && _currentResponse != null && !_currentResponse.FreeSpins.IsBegin && !_isAutospin)
            {
                ShowTooltip();
            }
        }

        private void Disable(bool spinButton)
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
                _skipButton.Enable();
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
                _skipButton.Disable();
            }
        }

        protected bool ShowTooltip()
        {
            // _isTooltipShowed is never reset, so the tooltip shows at most once per presenter and
            // later calls return false.
            if (_isTooltipShowed)
            {
                return false;
            }

            _isTooltipShowed = true;
            _tooltip.Show();
            return true;
        }

        public BottomPanelItem Item { get; private set; }
    }
}
