/*
 * Runs each loader parameter set in order through the injected loaders, showing an overlay if the
 * flow asks for one and tracking a funnel for the presenter's lifetime. The presenter completes
 * with true only if every parameter set was matched by a loader and every matching load returned
 * true. On an exception it hides the overlay and logs the error. If the flow has error handling,
 * it then waits for an ErrorPresenter child before completing with false; otherwise it completes
 * with false at once.
 */
using System;
using System.Threading.Tasks;
using Core.Utils;
using Core.Utils.Extensions;
using Evtero;
using SYDENOR.Common;
using SYDENOR.Common.View;
using BRITEVEX.FunnelService.Contracts;
using BRITEVEX.Viper.Extensions.ErrorHandlingV2.Presenter;
using BRITEVEX.Viper.Extensions.LoadingFlow.Common;
using BRITEVEX.Viper.Extensions.LoadingFlow.Loader;
using BRITEVEX.Viper.Extensions.LoadingFlow.Loader.Parameters;
using XLog;

namespace BRITEVEX.Viper.Extensions.LoadingFlow.Presenter
{
    public class LoadingFlowPresenter : PresenterBase<bool>
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(Presenter.LoadingFlowPresenter));

        private readonly IOverlay _overlay;
        private readonly LoadingFlowParameters _flowParameters;
        private readonly ITrackFunnelService _trackFunnelService;
        private readonly ILoader[] _loaders;

        /// <summary>
        /// Started in OnInitialize and completed in OnDispose.
        /// </summary>
        private IFunnel _funnel;

        public LoadingFlowPresenter(LoadingFlowParameters flowParameters, IOverlay overlay,
            ITrackFunnelService trackFunnelService, ILoader[] loaders)
        {
            _flowParameters = flowParameters;
            _overlay = overlay;
            _trackFunnelService = trackFunnelService;
            _loaders = loaders;
        }

        protected override Task OnInitialize()
        {
            _funnel = _trackFunnelService.StartFunnel(nameof(LoadingFlowPresenter));
            ShowOverlay();
            // Loading starts without being awaited, so OnInitialize returns before any loader
            // finishes; both continuations are tied to DisposeToken.
            Observable.FromAsync(LoadResources)
                .Then(ResourceLoadFinished, DisposeToken)
                .Catch(OnError, DisposeToken);
            return TaskUtils.CompletedTask;
        }

        private async Task<bool> LoadResources()
        {
            foreach (ILoaderParameters parameters in _flowParameters.Parameters)
            {
                bool loadedWasFound = false;
                // Every loader that accepts the parameters runs, not only the first one.
                foreach (ILoader loader in _loaders)
                {
                    if (loader.CanLoad(parameters))
                    {
                        loadedWasFound = true;
                        // Stops early if a load fails or the presenter has already completed. For
                        // example, with parameter sets [A, B] where only one loader accepts A and
                        // none accepts B, A loads and the method then returns false at B.
                        if (!await loader.Load(parameters, DisposeToken) || Completed)
                        {
                            return false;
                        }
                    }
                }

                // A parameter set that no loader accepts fails the whole flow.
                if (!loadedWasFound)
                    return false;
            }
            return true;
        }

        private void ShowOverlay()
        {
            if (_flowParameters.HasOverlay)
                _overlay.ShowOverlay();
        }

        private void HideOverlay()
        {
            if (_flowParameters.HasOverlay)
                _overlay.HideOverlay();
        }

        /// <summary>
        /// Hides the overlay here too, so it is removed even when the presenter is disposed before
        /// loading finishes.
        /// </summary>
        protected override void OnDispose()
        {
            HideOverlay();
            _funnel.Complete();
        }

        private void ResourceLoadFinished(bool success)
        {
            HideOverlay();
            Complete(success);
        }
        
        private Task<Unit> OnError(Exception exception)
        {
            HideOverlay();
            Log.Error($"Loading flow failed with exception: {exception.Message}");
            if (_flowParameters.HasErrorHandling)
            {
                // The flow's result is false either way; this branch only waits for the error
                // presenter before completing.
                return AddChild<ErrorPresenter, Exception>(exception).Observe()
                    .Then(() =>
                    {
                        Complete(false);
                    }, DisposeToken);
            }
            else
            {
                Complete(false);
                return Task.FromResult(Unit.Nothing);
            }
        }
    }
}
