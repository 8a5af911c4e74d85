/*
 * Drives the album-finished popup. When the view opens it shows the popup, waits 1.5 seconds and
 * animates the coin reward into the coins node over one second. Only after that does it subscribe
 * to Collect. SetData should be called before the view opens, or the animation uses the empty
 * album info.
 */
using System.Threading.Tasks;
using JetBrains.Annotations;
using SYDENOR.Common;
using SYDENOR.Common.Time;
using SYDENOR.Common.UI.TextAnimator;
using BRITEVEX.Presenters.Presenter;
using BRITEVEX.ShinyWand.Api.Model;

namespace BRITEVEX.ShinyWand.View.AlbumFinished
{
    [UsedImplicitly]
    public class ShinyWandAlbumFinishedPopupPresenter : PresenterBase<IShinyWandAlbumFinishedPopup>
    {
        private const int DelayBeforeCoinsCalculationMs = 1500;
        private const int CoinsCalculationDurationMs = 1000;

        private readonly ITextAnimator _textAnimator;
        private readonly IDelayWrapper _delayWrapper;

        private ShinyWandAlbumsInfoModel _albumInfo = ShinyWandAlbumsInfoModel.Empty;

        public ShinyWandAlbumFinishedPopupPresenter(PresenterParameters parameters, ITextAnimator textAnimator, IDelayWrapper delayWrapper)
            : base(parameters)
        {
            _textAnimator = textAnimator;
            _delayWrapper = delayWrapper;
            View.Opened += OnOpened;
        }

        public void SetData(ShinyWandAlbumsInfoModel albumInfo)
        {
            _albumInfo = albumInfo;
        }

        private void OnOpened()
        {
            View.Show();

            // Collecting becomes possible about 2.5 seconds after opening: a 1500 ms delay, then
            // 1000 ms of animation, waited out through a matching delay.
            _delayWrapper.Delay(DelayBeforeCoinsCalculationMs)
                .ThenAsync(RunCoinsCalculation)
                .Then(ActivateCollectButton);
        }

        private Task RunCoinsCalculation()
        {
            _textAnimator.Animate(View.CoinsNode, _albumInfo.CoinsRewardAmount, CoinsCalculationDurationMs);
            return _delayWrapper.Delay(CoinsCalculationDurationMs);
        }

        private void ActivateCollectButton()
        {
            // The chain can finish after the view is disposed. This check stops a disposed
            // presenter from subscribing again.
            if (!IsDisposed)
            {
                View.Collect += OnCollect;
            }
        }

        private void OnCollect()
        {
            // Unsubscribing first means a second click before the close finishes does nothing.
            View.Collect -= OnCollect;
            View.ClosePopup();
        }

        protected override void OnViewDispose()
        {
            View.Opened -= OnOpened;
            View.Collect -= OnCollect;
            base.OnViewDispose();
        }
    }
}
