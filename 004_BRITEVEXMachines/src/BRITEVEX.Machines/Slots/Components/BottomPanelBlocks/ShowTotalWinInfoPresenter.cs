/*
 * Drives the total-win display from reel state events. A spin request resets it to zero, a spin
 * response is stored, and the end of spins or free spins writes the stored response's win amount.
 * SetTotalWin sends a sync notification with the old and new totals, then the ProgressAnimator
 * counts toward the new value and reports values to SetNonAnimatedTotalWin, which writes them to
 * the block. Recovery skips both the animation and the notification. The respin subclass uses the
 * collapsing win amount instead when a response is collapsing.
 */
using Evtero;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.Interfaces;
using BRITEVEX.Machines.UI.Panels.BottomPanelItems;

namespace BRITEVEX.Machines.Slots.Components.BottomPanelBlocks
{
    using Evtero.Ext.Utils;
    using TotalWinUpdatingInfo = global::BRITEVEX.EventBusExtensions.Params.SlotSyncEvents.TotalWinUpdatingInfo;
    using SlotSyncStatement = global::BRITEVEX.Shared.Dev.Infrastructure.Common.ISingleArgStatement<global::BRITEVEX.EventBusExtensions.Params.SlotSyncEvents.TotalWinUpdatingInfo>;

    public class ShowTotalWinInfoPresenter : IBottomPanelInfoPresenter, IShowTotalWinInfoPresenter
    {
        private readonly IReelStateProvider _reelStateProvider;
        private readonly BetManager _betManager;
        private readonly ITotalWinInfoBlock _infoBlock;
        protected readonly ProgressAnimator _progressAnimator;
        protected SpinResponseEx _spinResponse;
        private double _totalWin;
        /// <summary>
        /// Strategy for the free-spins total; by default it reads FreeSpinsAmount, and
        /// SetFreeSpinsWinAmountCalculator replaces it.
        /// </summary>
        private System.Func<SpinResponseEx, double> _freeSpinsWinAmountCalculator = response => response.FreeSpinsAmount;

        public ShowTotalWinInfoPresenter(ITotalWinInfoBlock infoBlock, IReelStateProvider reelStateProvider, IFramePulse framePulse, BetManager betManager)
        {
            _infoBlock = infoBlock;
            _reelStateProvider = reelStateProvider;
            _betManager = betManager;
            _infoBlock.SetTotalWin(0);
            // The animator starts at 0 and gets SetNonAnimatedTotalWin as its callback, so the
            // values it produces reach the block through that method.
            _progressAnimator = new ProgressAnimator(framePulse, 0, SetNonAnimatedTotalWin);

            _reelStateProvider.SpinResponse += OnSpinResponse;
            _reelStateProvider.StartSpins += OnSpinRequest;
            _reelStateProvider.EndFreeSpins += OnEndFreespins;
            _reelStateProvider.EndSpins += OnEndSpins;
        }

        public virtual void SetTotalWin(double value)
        {
            // Amounts under 0.01 count as zero: 0.004 stores 0 and animates to 0 with zero
            // duration, while 12.5 animates to 12.5 with a duration of 500.
            _totalWin = value < 0.01 ? 0 : value;
            // LastValue is read before Animate is called with the new target.
            SlotSyncNotificationStatement.Execute(new TotalWinUpdatingInfo(_progressAnimator.LastValue, _totalWin));
            if (value < 0.01)
            {
                _progressAnimator.Animate(0, 0);
                return;
            }

            _progressAnimator.Animate(value, 500);
        }

        public void AddTotalWin(double delta)
        {
            SetTotalWin(_totalWin + delta);
        }

        public void SetRecoveryTotalWin(double value, bool isFractional = true)
        {
            // Stores the value and writes it straight to the block, stopping the animator and
            // seeding it with the value, so there is no count-up and no sync notification.
            _totalWin = value;
            _progressAnimator.Dispose();
            _progressAnimator.SetRespinRecoveryInitialValue(value);
            _infoBlock.SetTotalWin(value, isFractional);
        }

        public ShowTotalWinInfoPresenter SetFreeSpinsWinAmountCalculator(System.Func<SpinResponseEx, double> winAmountCalculator)
        {
            _freeSpinsWinAmountCalculator = winAmountCalculator;
            // Returns this so the setter can be chained after construction.
            return this;
        }

        public void Dispose()
        {
            _progressAnimator.Dispose();

            _reelStateProvider.SpinResponse -= OnSpinResponse;
            _reelStateProvider.StartSpins -= OnSpinRequest;
            _reelStateProvider.EndSpins -= OnEndSpins;
            // EndFreeSpins is removed in OnDispose, so an override of OnDispose must call the base
            // version to drop that handler.
            OnDispose();
        }

        protected IReelStateProvider ReelStateProvider => _reelStateProvider;

        protected SlotSyncStatement SlotSyncNotificationStatement { get; private set; } =
            new global::BRITEVEX.Machines.EventBus.SlotSyncPoints.EmptySlotSyncNotificationStatement<TotalWinUpdatingInfo>();

        public ShowTotalWinInfoPresenter SetSlotSyncNotificationStatement(SlotSyncStatement statement)
        {
            // A null statement falls back to the empty statement, so SetTotalWin can always call
            // Execute.
            SlotSyncNotificationStatement = statement ??
                new global::BRITEVEX.Machines.EventBus.SlotSyncPoints.EmptySlotSyncNotificationStatement<TotalWinUpdatingInfo>();
            return this;
        }

        protected SpinResponseEx SpinResponse => _spinResponse;

        protected ProgressAnimator ProgressAnimator => _progressAnimator;

        protected double GetFreeSpinsWinAmount()
        {
            return _freeSpinsWinAmountCalculator(_spinResponse);
        }

        protected virtual void OnDispose()
        {
            _reelStateProvider.EndFreeSpins -= OnEndFreespins;
        }

        protected virtual void OnSpinResponse(SpinResponseEx spinResponseEx)
        {
            _spinResponse = spinResponseEx;
        }

        protected virtual void OnSpinRequest()
        {
            SetTotalWin(0);
        }

        protected virtual void OnEndSpins()
        {
            // End of spins can arrive before any response is stored; then the display keeps its
            // current value.
            if (_spinResponse != null)
            {
                SetTotalWin(_spinResponse.WinAmount);
            }
        }

        protected virtual void OnEndFreespins()
        {
            if (_spinResponse != null)
            {
                SetTotalWin(_freeSpinsWinAmountCalculator(_spinResponse));
            }
        }

        protected void SetNonAnimatedTotalWin(double value)
        {
            // The block shows fractional digits when the current bet is below 1: a bet of 0.5
            // passes true, a bet of 2 passes false.
            _infoBlock.SetTotalWin(value, _betManager.CurrentBet.Value < 1);
        }
    }

    /// <summary>
    /// Variant for respin games whose total follows the collapsing win amount of the latest
    /// response.
    /// </summary>
    class ShowRespinTotalWinInfoPresenter : ShowTotalWinInfoPresenter
    {
        public ShowRespinTotalWinInfoPresenter(ITotalWinInfoBlock infoBlock, IReelStateProvider reelStateProvider,
            IFramePulse framePulse, BetManager betManager) : base(infoBlock, reelStateProvider, framePulse, betManager)
        {
        }

        public void UpdateTotalWin(SpinResponseEx spinResponseEx)
        {
            // Storing the response here also lets the later OnEndSpins use it.
            _spinResponse = spinResponseEx;
            SetTotalWin(spinResponseEx.CollapsingWinAmount);
        }

        protected override void OnEndSpins()
        {
            if (_spinResponse != null)
            {
                // A collapsing response shows CollapsingWinAmount; any other response shows its
                // WinAmount.
                SetTotalWin(_spinResponse.IsCollapsing
                    ? _spinResponse.CollapsingWinAmount
                    : _spinResponse.WinAmount);
            }
        }
    }
}
