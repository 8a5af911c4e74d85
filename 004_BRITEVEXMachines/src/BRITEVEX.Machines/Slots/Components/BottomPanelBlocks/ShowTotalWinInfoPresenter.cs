using Evtero;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.Interfaces;
using BRITEVEX.Machines.UI.Panels.BottomPanelItems;

namespace BRITEVEX.Machines.Slots.Components.BottomPanelBlocks
{
    using Evtero.Ext.Utils;

    public class ShowTotalWinInfoPresenter : IBottomPanelInfoPresenter
    {
        private readonly IReelStateProvider _reelStateProvider;
        private readonly BetManager _betManager;
        private readonly ITotalWinInfoBlock _infoBlock;
        protected readonly ProgressAnimator _progressAnimator;
        protected SpinResponseEx _spinResponse;

        public ShowTotalWinInfoPresenter(ITotalWinInfoBlock infoBlock, IReelStateProvider reelStateProvider, IFramePulse framePulse, BetManager betManager)
        {
            _infoBlock = infoBlock;
            _reelStateProvider = reelStateProvider;
            _betManager = betManager;
            _infoBlock.SetTotalWin(0);
            _progressAnimator = new ProgressAnimator(framePulse, 0, SetNonAnimatedTotalWin);

            _reelStateProvider.SpinResponse += OnSpinResponse;
            _reelStateProvider.StartSpins += OnSpinRequest;
            _reelStateProvider.EndFreeSpins += OnEndFreespins;
            _reelStateProvider.EndSpins += OnEndSpins;
        }

        public virtual void SetTotalWin(double value)
        {
            if (value < 0.01)
            {
                _progressAnimator.Animate(0, 0);
                return;
            }

            _progressAnimator.Animate(value, 500);
        }

        public void Dispose()
        {
            _progressAnimator.Dispose();

            _reelStateProvider.SpinResponse -= OnSpinResponse;
            _reelStateProvider.StartSpins -= OnSpinRequest;
            _reelStateProvider.EndSpins -= OnEndSpins;
            OnDispose();
        }

        protected IReelStateProvider ReelStateProvider => _reelStateProvider;

        // What a presenter releases beyond the base's subscriptions; the base's own last one is the free spins' end.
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
            if (_spinResponse != null)
            {
                SetTotalWin(_spinResponse.WinAmount);
            }
        }

        protected virtual void OnEndFreespins()
        {
            if (_spinResponse != null)
            {
                SetTotalWin(_spinResponse.FreeSpinsAmount);
            }
        }

        protected void SetNonAnimatedTotalWin(double value)
        {
            _infoBlock.SetTotalWin(value, _betManager.CurrentBet.Value < 1);
        }
    }

    class ShowRespinTotalWinInfoPresenter : ShowTotalWinInfoPresenter
    {
        public ShowRespinTotalWinInfoPresenter(ITotalWinInfoBlock infoBlock, IReelStateProvider reelStateProvider,
            IFramePulse framePulse, BetManager betManager) : base(infoBlock, reelStateProvider, framePulse, betManager)
        {
        }

        public void UpdateTotalWin(SpinResponseEx spinResponseEx)
        {
            _spinResponse = spinResponseEx;
            SetTotalWin(spinResponseEx.CollapsingWinAmount);
        }

        protected override void OnEndSpins()
        {
            if (_spinResponse != null)
            {
                SetTotalWin(_spinResponse.IsCollapsing
                    ? _spinResponse.CollapsingWinAmount
                    : _spinResponse.WinAmount);
            }
        }
    }
}
