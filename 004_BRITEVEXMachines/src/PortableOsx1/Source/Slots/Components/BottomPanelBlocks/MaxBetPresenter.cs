/*
 * Handles the max bet button and a tooltip shown on its first uses. A click sets the maximum total
 * bet. It also starts a spin unless the tooltip was shown on this click. The item is disabled from
 * spin start to spin end, and locked for the length of a free-spins round. Shows of the tooltip
 * are counted in a stored property, so the count carries across presenter instances that share the
 * provider.
 */
using JetBrains.Annotations;
using Evtero;
using BRITEVEX.Machines.Networking.Actions;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.Interfaces;
using BRITEVEX.Machines.UI.Panels.BottomPanelItems;
using BRITEVEX.Shared.Common.Model;

namespace BRITEVEX.Machines.Slots.Components.BottomPanelBlocks
{
    public class MaxBetPresenter : IBottomPanelButtonsPresenter
    {
        /// <summary>
        /// Property key under which the number of tooltip shows is stored.
        /// </summary>
        private const string TooltipKey = "Machines_BottomPanel_Tooltip_Count";
        /// <summary>
        /// Once the stored count reaches 3, the tooltip is no longer shown.
        /// </summary>
        private const int TooltipMaxCount = 3;
        
        private readonly IMaxBetButton _maxBet;
        private readonly MaxBetTooltipBlock _tooltip;
        private readonly IReelStateProvider _reelStateProvider;

        private readonly BetManager _betManager;

        private readonly BRITEVEX.Contracts.Property.IPropertyProvider _gameSession;
        private readonly BottomPanelSounds _bottomPanelSounds;
        private readonly MachinesEventAggregator _eventAggregator;

        /// <summary>
        /// Limits the tooltip to one show per presenter instance.
        /// </summary>
        private bool _isTooltipShowed;

        public MaxBetPresenter([NotNull] BottomPanelItemFactory factory,
            [NotNull] IMaxBetButton maxBet,
            [NotNull] MaxBetTooltipBlock tooltip,
            [NotNull] IReelStateProvider reelStateProvider,
            [NotNull] BetManager betManager,
            [NotNull] BRITEVEX.Contracts.Property.IPropertyProvider gameSession,
            [NotNull] BottomPanelSounds bottomPanelSounds,
            [NotNull] MachinesEventAggregator eventAggregator)
        {
            Item = factory.Create(maxBet);

            _maxBet = maxBet;
            _tooltip = tooltip;
            _reelStateProvider = reelStateProvider;

            _betManager = betManager;

            _gameSession = gameSession;
            _bottomPanelSounds = bottomPanelSounds;
            _eventAggregator = eventAggregator;

            // Each subscription here is removed in Dispose, which also disposes the tooltip.
            _maxBet.MaxBetClick += MaxBetOnMaxBetClick;
            _reelStateProvider.StartSpins += OnSpinRequest;
            _reelStateProvider.StartFreeSpins += OnStartFreeSpins;
            _reelStateProvider.EndFreeSpins += EndFreeSpins;
            _reelStateProvider.EndSpins += OnEndSpins;
        }

        public virtual void Dispose()
        {
            _maxBet.MaxBetClick -= MaxBetOnMaxBetClick;
            _reelStateProvider.StartSpins -= OnSpinRequest;
            _reelStateProvider.StartFreeSpins -= OnStartFreeSpins;
            _reelStateProvider.EndFreeSpins -= EndFreeSpins;
            _reelStateProvider.EndSpins -= OnEndSpins;
            _tooltip.Dispose();
        }

        protected virtual void OnSpinRequest()
        {
            // Spin start and end use Disable and Enable, so a free-spins lock or an autospin lock
            // still keeps the view unchanged.
            Item.Disable();
        }

        protected internal virtual void OnEndSpins()
        {
            Item.Enable();
        }

        protected virtual void EndFreeSpins()
        {
            Item.Restore();
        }

        protected virtual void OnStartFreeSpins()
        {
            // The item is locked at the start of free spins and restored when they end.
            Item.LockAndDisable();
        }

        protected virtual void MaxBetOnMaxBetClick()
        {
            var tooltip = ShowTooltip();
            // SetMaxTotalBet receives the negation of the tooltip result. It gets false on a click
            // that showed the tooltip and true otherwise.
            _betManager.SetMaxTotalBet(!tooltip);

            // A click that shows the tooltip only sets the bet and plays the sound. The spin is
            // not started.
            if (tooltip)
            {
                // lets set max bet only
                _bottomPanelSounds.OnMaxBetClick();
                return;
            }

            DoSpin();
            // In the spin path, the sound plays after the Spin event is published.
            _bottomPanelSounds.OnMaxBetClick();
        }

        protected void DoSpin()
        {
            _eventAggregator.Spin.OnNext(Unit.Nothing);
        }

        protected void DoStop()
        {
            _eventAggregator.Stop.OnNext(Unit.Nothing);
        }

        protected bool ShowTooltip()
        {
            // This check comes before the stored count, so a second click within the same instance
            // neither reads nor changes the property.
            if (_isTooltipShowed)
            {
                return false;
            }

            // The stored count defaults to 0. For example, with a stored value of 2 the tooltip
            // shows and the count becomes 3, and any later instance sees 3 >= 3 and returns false.
            if (_gameSession.GetProperty(TooltipKey, 0) >= TooltipMaxCount)
            {
                return false;
            }

            _isTooltipShowed = true;
            // The count is increased before the tooltip is shown.
            _gameSession.SetProperty(TooltipKey, _gameSession.GetProperty(TooltipKey, 0) + 1);
            _tooltip.Show();
            return true;
        }

        public BottomPanelItem Item { get; private set; }
    }
}
