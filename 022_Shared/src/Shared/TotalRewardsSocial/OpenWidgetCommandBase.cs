/*
 * Runs a service popup as a command while the screen is not in portrait, holding the view context
 * lock and a loading overlay for as long as the popup is shown. Before awaiting the popup, Execute
 * adds an orientation listener that closes the popup on a switch to portrait, and registers a
 * cancellable built from the subclass's GetActionCancellable on the navigation stack. A finally
 * block removes both, even when the popup task throws. Subclasses provide only the cancel action
 * and the Log property.
 */
using BRITEVEX.Shared.Common;
using Core.Utils;
using SYDENOR.Common.Utils;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Logging;
using SYDENOR.Common.Navigation;
using SYDENOR.Common.Screen;
using SYDENOR.Common.UI;
using BRITEVEX.Analytics;
using BRITEVEX.Analytics.EventStreaming.Events;
using BRITEVEX.CommonViews.Overlays;
using BRITEVEX.Trs.API.Contracts.Service;
using System;
using System.Threading.Tasks;
using XLog;

namespace BRITEVEX.Shared.TotalRewardsSocial
{
    public abstract class OpenWidgetCommandBase
    {
        protected readonly ITrsService _trsService;
        protected readonly ExecutionStrategies _executionStrategies;
        protected readonly InvisibleOverlayFactory _loadingOverlayFactory;
        protected readonly INavigationStack _navigationStack;
        protected readonly RenvatraAnalytics _analytics;
        protected readonly ScreenManager _screenManager;
        /// <summary>
        /// Backing field for the subclasses' lazily created Log property; the base class never
        /// assigns it.
        /// </summary>
        protected Logger _logger;

        protected abstract Action GetActionCancellable();

        protected abstract Logger Log { get; }

        public OpenWidgetCommandBase(ITrsService trsService, ExecutionStrategies executionStrategies, InvisibleOverlayFactory loadingOverlayFactory, INavigationStack navigationStack, RenvatraAnalytics analytics, ScreenManager screenManager)
        {
            _trsService = trsService;
            _executionStrategies = executionStrategies;
            _loadingOverlayFactory = loadingOverlayFactory;
            _navigationStack = navigationStack;
            _analytics = analytics;
            _screenManager = screenManager;
        }

        /// <summary>
        /// Returns only after the popup task completes. In portrait it logs and returns at once,
        /// doing nothing else. A given viewContext overrides the controller's own context, and
        /// deeplink is passed straight to ShowPopup.
        /// </summary>
        public async Task Execute(IControllerBase controller, IViewContext viewContext = null, string deeplink = "")
        {
            if (_screenManager.Orientation == GameOrientation.Portrait)
            {
                Log.Info("OneReward widget doesn't supports portrait orientation");
                return;
            }

            using (var ctx = await (viewContext ?? controller.ViewContext).Lock())
            {
                using (_loadingOverlayFactory.Show(ctx))
                {
                    var cancelable = new ActionCancellable(    GetActionCancellable());

                    // Subscribed before the popup is shown, so a rotation to portrait while it is
                    // open calls ClosePopup.
                    _screenManager.OrientationChanged += OnOrientationChanged;
                    _navigationStack.Register(cancelable);

                    try
                    {
                        _analytics.LogEventForce(ES.Event("TRS_WIDGET_LOAD_SUCCESS"));

                        // ShowPopup is wrapped in the retry strategy bound to the controller's
                        // stop token. The closed event is logged only if this await completes
                        // without throwing.
                        await Exec.AsyncBlock(() => _trsService.ShowPopup(ctx, deeplink))
                            .With(f => _executionStrategies.RetryIfNoInternetWithPopup(f, ctx, controller.StopToken))
                            .Build();

                        _analytics.LogEventForce(ES.Event("TRS_WIDGET_CLOSED"));
                    }
                    finally
                    {
                        _screenManager.OrientationChanged -= OnOrientationChanged;
                        _navigationStack.Unregister(cancelable);
                    }
                }
            }
        }

        private void OnOrientationChanged(GameOrientation orientation)
        {
            if (_screenManager.Orientation == GameOrientation.Portrait)
            {
                Log.Info("Closing OneReward widget because it doesn't supports portrait orientation");
                _trsService.ClosePopup();
            }
        }
    }
}
