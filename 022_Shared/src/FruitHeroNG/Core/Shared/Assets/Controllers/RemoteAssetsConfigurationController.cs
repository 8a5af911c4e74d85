/*
 * Prepares remote asset packages at startup and then hands them to the asset download flow. When
 * the settings allow downloading from the server, it initializes the assets provider under retry
 * strategies that show popups for service and network errors. It then keeps only the packages
 * important enough for automatic download and registers them with the remote resource manager.
 * Otherwise the manager runs with no packages. In every case the download flow is started and the
 * controller completes, even if initialization failed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using XLog;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;
using BRITEVEX.Analytics;
using BRITEVEX.Analytics.EventStreaming.Events;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.CommonViews.Popups;
using BRITEVEX.RemoteResourcesExtensions.Assets;
using BRITEVEX.RemoteResourcesExtensions.Assets.Logic;
using BRITEVEX.RemoteResourcesExtensions.Assets.Model;
using BRITEVEX.Shared.Analytics.Events;
using BRITEVEX.Shared.Common;
using RemoteResources;
using Core;
using Core.Utils;

namespace BRITEVEX.Shared.Assets.Controllers
{
	public class RemoteAssetsConfigurationController : ControllerWithResultBase
	{
		private static readonly Logger Log = LogManager.Default.GetLogger<RemoteAssetsConfigurationController>();
		/// <summary>
		/// Packages whose Importance compares at or below External are picked for automatic
		/// download. The comparison relies on the enum's numeric order.
		/// </summary>
		private const PackageImportance AutoDownloadTreshold = PackageImportance.External;

		private readonly RenvatraAnalytics _analytics;
		private readonly IDownloadAssetsSettings _downloadAssetsSettings;
		private readonly ExtendedRemoteAssetsProvider _assetsProvider;
		private readonly IRemoteResourceManager<string, RemoteAssetsPackage> _remoteAssetsManager;
		private readonly ExecutionStrategies _strategies;
		private readonly UIFactory _uiFactory;
		private readonly AssetsDownloadFlow _downloadFlow;

		public RemoteAssetsConfigurationController(
			IDownloadAssetsSettings downloadAssetsSettings,
			ExtendedRemoteAssetsProvider assetsProvider,
			IRemoteResourceManager<string, RemoteAssetsPackage> remoteAssetsManager,
			ExecutionStrategies strategies,
			UIFactory uiFactory,
			RenvatraAnalytics analytics,
			AssetsDownloadFlow downloadFlow)
		{
			_downloadAssetsSettings = downloadAssetsSettings;
			_assetsProvider = assetsProvider;
			_remoteAssetsManager = remoteAssetsManager;
			_strategies = strategies;
			_uiFactory = uiFactory;
			_analytics = analytics;
			_downloadFlow = downloadFlow;
		}

		public override bool HasFastInitialization
		{
			get { return true; }
		}

		protected override void OnInitialize()
		{
		}

		protected override async void OnStart()
		{
			IReadOnlyCollection<RemoteAssetsPackage> packages = Array.Empty<RemoteAssetsPackage>();

			if(_downloadAssetsSettings.DownloadFromServer)
			{
				bool isSuccess = false;

				try
				{
					// The initialization is wrapped twice. One layer retries with a service error
					// popup on RemoteResourceException. The other retries with a connection lost
					// popup on NetworkException and logs a reconnection event through
					// HandleReconnection. Both stop on StopToken, and returning true gives the
					// block a bool result.
					var initAssetsProviderMonad = Exec.AsyncBlock(async () =>
					{
						await _assetsProvider.Initialize();
						return true;
					}).With(
						func => _strategies.RetryWithServiceErrorPopup<bool, RemoteResourceException>(func, ViewContext, false, StopToken)
					).With(
						func => _strategies.RetryWithPopupOn<bool, NetworkException>(func, ViewContext, CreateConnectionLostPopup, false, StopToken, HandleReconnection)
					);

					isSuccess = await initAssetsProviderMonad.Build();

				}
				catch (Exception e)
				{
					// Any exception that escapes the retries ends up here and leaves isSuccess
					// false, so no packages are read or registered.
					Log.Error("Failed on assets provider initializing " + e.Message);
				}

				// The controller may have been stopped during the await, so packages are read and
				// registered only if it is still alive.
				if (IsControllerAlive && isSuccess)
				{
					packages = _assetsProvider.GetRemotePackages()
						.Where(p => p.Importance <= AutoDownloadTreshold).ToList();
					InitializeAssetsManager(packages);
				}
			}
			else
			{
				InitializeAssetsManager(packages);
			}

			// Also reached after a failed or abandoned initialization, and then the flow gets the
			// empty package list.
			_downloadFlow.Start(packages);

			Complete(Evtero.Unit.Nothing);
		}

		private void InitializeAssetsManager(IReadOnlyCollection<RemoteAssetsPackage> packages)
		{
			Log.Info($"InitializeAssetsManager start, {nameof(_downloadAssetsSettings.DownloadFromServer)} = {_downloadAssetsSettings.DownloadFromServer}");
			// Each package becomes a bundle of its own, keyed by its BundleId, and every bundle id
			// is passed along with the bundles.
			var bundles = packages
				.Select(p => new RemoteResourceBundle<string, RemoteAssetsPackage>
				{
					Id = p.BundleId,
					Resources = { p }
				}).ToArray();
			_remoteAssetsManager.Run(bundles, packages.Select(p => p.BundleId), Array.Empty<string>(), false, null);
		}

		protected override void OnStop()
		{
		}

		protected override void OnDispose()
		{
		}

		private PopupV3<Evtero.Unit> CreateConnectionLostPopup()
		{
			_analytics.LogEvent(ES.Event("CONNECTION_LOST_POPUP"));
			return _uiFactory.CreateAndInitialize<ConnectionLostPopup>()
				.SetGenericErrorText()
				.WithoutCloseButton()
				.WithoutCancellation() as PopupV3<Evtero.Unit>;
		}

		/// <summary>
		/// Logs the reconnection under the reconnection funnel with the HTTP status code, or with
		/// -1 when the exception carries none. It returns true in every case.
		/// </summary>
		private bool HandleReconnection(NetworkException e)
		{
			var statusCode = e.StatusCode.HasValue ? (int) e.StatusCode.Value : -1;
			_analytics.LogEvent(_analytics
				.CreateEventBuilder(ReconnectionEvents.ReconnectionEvent(statusCode, e.InnerException, e.RequestUri))
				.ApplyFunnel("reconnection")
				.Build());

			return true;
		}
	}
}
