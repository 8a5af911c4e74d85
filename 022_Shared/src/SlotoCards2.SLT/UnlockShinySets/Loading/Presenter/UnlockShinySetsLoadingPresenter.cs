/*
 * Drives the loading step before the feature's screens. If everything is already loaded, it
 * completes with true at once. Otherwise it shows an overlay, runs the asset load and the wait for
 * set info side by side, and completes with the combined result. The overlay is hidden when the
 * presenter is disposed.
 */
using SYDENOR.Common;
using SYDENOR.Common.View;
using System.Linq;
using XLog;
using XLog.Interface;

namespace BRITEVEX.SlotoCardsV2.UnlockShinySets.Loading.Presenter
{
    using global::Evtero;
    using global::Evtero.Ext;
    using BRITEVEX.SlotoCardsV2.UnlockShinySets.Loading.Interactor;
    using BRITEVEX.Viper;

    internal class UnlockShinySetsLoadingPresenter : PresenterBase<bool>
    {
        private static readonly ILogger Log = LogManager.Default.GetLogger($"{nameof(UnlockShinySetsLoadingPresenter)}");
        
        private readonly IOverlay _overlay;
        private readonly IUnlockShinySetsLoadingInteractor _interactor;

        public UnlockShinySetsLoadingPresenter(IOverlay overlay, IUnlockShinySetsLoadingInteractor interactor)
        {
            _overlay = overlay;
            _interactor = interactor;
        }

        protected override System.Threading.Tasks.Task OnInitialize()
        {
            if (_interactor.IsUnlockShinySetsLoaded())
            {
                Log.Info("Assets and SetsInfo already loaded.");
                Complete(true);
                return System.Threading.Tasks.Task.FromResult(Unit.Nothing);
            }

            _overlay.ShowOverlay();

            var assertsRes = Observable.FromAsync(() => _interactor.LoadUnlockShinySetsStaticAssets());
            // The set-info wait yields Unit, so it is mapped to true to combine with the asset
            // bool.
            var setsInfoRes = Observable.FromAsync(() => _interactor.LoadSetsInfo()).Then(x => true, DisposeToken);

            System.Threading.Tasks.Task.WhenAll(assertsRes, setsInfoRes).Then(xx =>
            {
                // Both results must be true: assets false and sets true gives false. An exception
                // anywhere completes with false through Catch.
                var all = xx.All(x => x);
                Complete(all);
                return Unit.Nothing;
            }, DisposeToken)
                .Catch(ex => Complete(false), Unit.Nothing, DisposeToken);

            return System.Threading.Tasks.Task.FromResult(Unit.Nothing);
        }

        protected override void OnDispose()
        {
            _overlay.HideOverlay();
        }
    }
}
