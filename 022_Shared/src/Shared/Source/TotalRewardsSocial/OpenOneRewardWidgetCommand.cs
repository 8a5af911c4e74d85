/*
 * Opens the rewards widget popup under a locked view context, with an invisible overlay shown for
 * the whole call. While the popup is up, a cancellable that closes it is registered on the
 * navigation stack, so navigation can dismiss it. It is unregistered in a finally block even when
 * showing fails. The popup is shown through a strategy that retries when there is no internet,
 * bounded by the controller's stop token.
 */
using SYDENOR.Common;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;
using BRITEVEX.Shared.Analytics;
using BRITEVEX.Shared.Analytics.EventStreaming;
using BRITEVEX.Shared.Analytics.EventStreaming.Events;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.CommonViews.Overlays;
using BRITEVEX.Shared.TotalRewardsSocial.Service;
using System;
using System.Threading.Tasks;

namespace BRITEVEX.Shared.TotalRewardsSocial {
	public class OpenOneRewardWidgetCommand {
		private readonly TrsService _trsService;
		private readonly ExecutionStrategies _executionStrategies;
		private readonly InvisibleOverlayFactory _loadingOverlayFactory;
		private readonly NavigationStack _navigationStack;
		private readonly RenvatraAnalytics _analytics;

		public OpenOneRewardWidgetCommand(TrsService trsService, ExecutionStrategies executionStrategies, InvisibleOverlayFactory loadingOverlayFactory, NavigationStack navigationStack, RenvatraAnalytics analytics) {
			_trsService = trsService;
			_executionStrategies = executionStrategies;
			_loadingOverlayFactory = loadingOverlayFactory;
			_navigationStack = navigationStack;
			_analytics = analytics;
		}

		/// <summary>
		/// Only logs the deeplink when it is non-empty, then runs the same flow as the overload
		/// without one.
		/// </summary>
		public Task Execute(IControllerBase controller, IViewContext viewContext, string deeplink) {
			if (!string.IsNullOrEmpty(deeplink))
				Log.Info("OneReward widget opened from deeplink " + deeplink);
			return Execute(controller, viewContext);
		}

		public async Task Execute(IControllerBase controller, IViewContext viewContext = null) {
			var context = viewContext ?? controller.ViewContext;
			// The lock and the overlay are disposed in reverse order once the popup task completes
			// or throws.
			using (var lockedContext = await context.Lock()) {
				using (_loadingOverlayFactory.Show(lockedContext)) {
					var cancellable = new ActionCancellable(() => _trsService.ClosePopup());
					_navigationStack.Register(cancellable);
					_analytics.TrackUI("TRS Widget");
					try {
						_analytics.LogEvent(() => new TrsWidgetLoadSuccessEvent());
						await Exec.AsyncBlock(() => _trsService.ShowPopup(lockedContext))
							.With(f => _executionStrategies.RetryIfNoInternetWithPopup(f, lockedContext, controller.StopToken))
							.Build();
					} finally {
						_navigationStack.Unregister(cancellable);
					}
				}
			}
		}

		private static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger("OpenOneRewardWidgetCommand");

		/// <summary>
		/// Runs the wrapped action on each call to Cancel.
		/// </summary>
		public class Cancelable : ICancallable {
			private readonly Action _onCancel;

			public Cancelable(Action onCancel) {
				_onCancel = onCancel;
			}

			public void Cancel() {
				_onCancel();
			}
		}
	}
}
