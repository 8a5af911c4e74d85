/*
 * Plays a video in-app message. It builds a player from the message URL and adaptive URL, wraps
 * the player in a popup, shows it and completes with the popup's result. SetData must supply the
 * message before OnStart, because every later step reads _inApp. Popup events and the expiration
 * monitor's ticks only drive analytics, sound toggling and the popup countdown, while a game pause
 * completes the controller with Close. The pause handler is attached in the constructor and
 * removed in OnDispose; the tick handler is attached in OnStart and removed in OnStop.
 */
using System.Threading.Tasks;
using Autofac;
using Core;
using SYDENOR.Common.UI;
using Evtero.Ext;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.View;
using BRITEVEX.Analytics;
using BRITEVEX.Analytics.Events;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Contracts.Settings;
using BRITEVEX.InApp.API.Analytics;
using BRITEVEX.InApp.API.Interfaces;
using BRITEVEX.InApp.API.Model;
using BRITEVEX.Shared.InApp.Views;
using BRITEVEX.Shared.UserMessages;
using BRITEVEX.Shared.VideoPlayer;
using BRITEVEX.VideoPlayer.Factory;
using XLog;

namespace BRITEVEX.Shared.InApp
{
	public class ShowVideoInAppController : UIControllerWithResultBase<InAppPopupResult>
	{
		private static readonly Logger Log = LogManager.Default.GetLogger("ShowVideoInAppController");

		private UserMessageModel _inApp;
		/// <summary>
		/// Holds the player type as an int, for analytics; it stays 0 until a player has been
		/// created.
		/// </summary>
		private int _videoType;

		private readonly Evtero.Game _game;
		private readonly ICommandFactory _commandFactory;
		private readonly RenvatraAnalytics _analytics;

		private readonly IGamerSettings _gamerSettings;
		private readonly InAppsSettings _inAppsSettings;
		private readonly InAppExpirationMonitor _inAppExpirationMonitor;
		private readonly IAppSettings _appSettings;
		private readonly IComponentContext _componentContext;

		public override bool HasFastInitialization => true;

		private InAppVideoPopup _videoPopup;

		public ShowVideoInAppController(
			Evtero.Game game,
			UIFactory uiFactory,
			IOverlayFactory overlayFactory,
			RenvatraAnalytics analytics,
			ICommandFactory commandFactory,
			InAppsSettings inAppsSettings,
			IGamerSettings gamerSettings,
			InAppExpirationMonitor inAppExpirationMonitor,
			IAppSettings appSettings,
			IComponentContext componentContext) : base(uiFactory, overlayFactory)
		{
			_game = game;
			_analytics = analytics;
			_commandFactory = commandFactory;
			_gamerSettings = gamerSettings;
			_inAppsSettings = inAppsSettings;
			_game.Paused += OnGamePaused;
			_inAppExpirationMonitor = inAppExpirationMonitor;
			_appSettings = appSettings;
			_componentContext = componentContext;
		}

		public void SetData(UserMessageModel inApp)
		{
			_inApp = inApp;
		}

		protected override void OnInitialize()
		{
		}

		protected override void OnStart()
		{
			// The task is not awaited; ShowVideoInApp ends the controller itself on each path,
			// through StopController, FailController or ShowVideoPopup's Complete.
			ShowVideoInApp();
			_inAppExpirationMonitor.OnTimerTick += UpdateTimer;
		}

		private async Task ShowVideoInApp()
		{
			// The overlay stays up while the player and popup are built, and is removed before the
			// popup is shown.
			using (OverlayFactory.Show(ViewContext))
			{
				var videoPlayerFactoryResult = await CreateVideoPlayer();
				// The controller may have stopped during the await; if so, nothing is built and
				// the result is Close.
				if (!IsControllerAlive)
				{
					StopController();
					return;
				}

				// A failed player creation is reported as a load failure, and the controller
				// completes with Fail.
				if (!videoPlayerFactoryResult.IsSuccess)
				{
					FailController($"Failed video initialization for InApp. {videoPlayerFactoryResult.Exception}");
					return;
				}

				_videoType = (int)videoPlayerFactoryResult.VideoPlayer.PlayerType;
				// Tap-to-close is on when the message has any action other than
				// MessageAction.None.
				CreateVideoPopup(videoPlayerFactoryResult.VideoPlayer, _inApp.Data.Action != MessageAction.None);
			}

			if (!IsControllerAlive)
			{
				StopController();
				return;
			}

			await ShowVideoPopup();
		}

		private Task<VideoPlayerFactoryResult> CreateVideoPlayer()
		{
			var videoUrl = _inApp.Url;
			var adaptiveVideoUrl = _inApp.Data.AdaptiveVideoUrl;
			return _commandFactory
				.Get<CreateVideoPlayerCommand>()
				.Execute(ViewContext, StopToken, videoUrl, adaptiveVideoUrl);
		}

		private void CreateVideoPopup(BRITEVEX.VideoPlayer.View.IVideoPlayer videoPlayer, bool isCloseOnTap)
		{
			_videoPopup = _componentContext.Resolve<InAppVideoPopup>().SetData(videoPlayer, isCloseOnTap, _inApp);

			// Controls are hidden unless the video_controls_enabled dynamic config value is true.
			if (!_inAppsSettings.IsVideoControlsEnabled)
			{
				_videoPopup.WithoutControlPanel();
			}

			// The popup's sound control starts from the current gamer sound setting.
			_videoPopup.SetSoundControlState(_gamerSettings.SoundsEnabled.Value);

			// Handlers attached here are removed in OnDispose, before the popup is disposed.
			AddVideoPopupSubscriptions();
			_commandFactory.Get<IVideoInAppPerformanceEventStreamCommand>().Execute(_inApp, _videoType, StopToken);
			// The impression is logged once the popup is built, which is before it is shown.
			_analytics.LogEvent(
				_analytics
					.CreateEventBuilder(InAppEvents.InAppImpressionSuccessEvent(_inApp))
					.ApplyFunnel("transaction")
					.Build());
		}

		private async Task ShowVideoPopup()
		{
			_analytics.LogEvent(
				_analytics
					.CreateEventBuilder(InAppEvents.VideoInappStartedEvent(_inApp, _videoType))
					.ApplyFunnel("transaction")
					.Build());

			// The popup is shown with a null view context and null showing behaviour.
			var result = await this.ShowPopup(_videoPopup, null, null, StopToken);
			// A completed result that carries an Exception is logged as a play failure with the
			// last connected network type, and that result is still passed to Complete.
			if (result.IsCompleted && result.Result.Exception != null)
			{
				_analytics.LogEvent(
					_analytics
						.CreateEventBuilder(InAppEvents.VideoInappPlayFailedEvent(_inApp, _appSettings.LastConnectedNetworkStatus.Type.ToString(), _videoType))
						.ApplyFunnel("transaction")
						.Build());
			}

			// A result that did not complete maps to Close.
			var popupResult = result.IsCompleted ? result.Result : InAppPopupResult.Close;
			Complete(popupResult);
		}

		private void AddVideoPopupSubscriptions()
		{
			if (_videoPopup != null)
			{
				_videoPopup.Closed += VideoInAppClosed;
				_videoPopup.VideoEnded += OnVideoObjectStreamEnded;
				_videoPopup.ReplayClicked += ReplayVideo;
				_videoPopup.ToggledSound += OnToggleSound;
			}
		}

		private void RemoveVideoPopupSubscriptions()
		{
			if (_videoPopup != null)
			{
				_videoPopup.Closed -= VideoInAppClosed;
				_videoPopup.VideoEnded -= OnVideoObjectStreamEnded;
				_videoPopup.ReplayClicked -= ReplayVideo;
				_videoPopup.ToggledSound -= OnToggleSound;
			}
		}

		/// <summary>
		/// Reports whether the video had finished at the moment the popup closed.
		/// </summary>
		private void VideoInAppClosed(OperationResult<InAppPopupResult> data)
		{
			Log.Info("VideoInAppClosed");
			_analytics.LogEvent(
				_analytics
					.CreateEventBuilder(InAppEvents.VideoInappClosedEvent(_inApp, _videoPopup.VideoCompleted, _videoType))
					.ApplyFunnel("transaction")
					.Build());
		}

		private void OnVideoObjectStreamEnded()
		{
			Log.Info("OnVideoObjectStreamEnded");
			_analytics.LogEvent(
				_analytics
					.CreateEventBuilder(InAppEvents.VideoInappFinishedEvent(_inApp, _videoType))
					.ApplyFunnel("transaction")
					.Build());
		}

		/// <summary>
		/// A replay is logged as another started event, so one impression can yield several starts.
		/// </summary>
		private void ReplayVideo()
		{
			Log.Info("Replay video clicked");
			_analytics.LogEvent(
				_analytics
					.CreateEventBuilder(InAppEvents.VideoInappStartedEvent(_inApp, _videoType))
					.ApplyFunnel("transaction")
					.Build());
		}

		private void OnToggleSound()
		{
			_commandFactory.Get<IToggleSoundSettingsCommand>().Execute();
		}

		private void UpdateTimer()
		{
			// Ticks that arrive before the popup exists are ignored.
			if (_videoPopup != null)
			{
				_videoPopup.OnTimerTick();
			}
		}

		/// <summary>
		/// A pause at any stage completes the controller with Close.
		/// </summary>
		private void OnGamePaused()
		{
			Log.Info("Close Video InApp when Game on pause");
			Complete(InAppPopupResult.Close);
		}

		protected override void OnStop()
		{
			_inAppExpirationMonitor.OnTimerTick -= UpdateTimer;
		}

		protected override void OnDispose()
		{
			RemoveVideoPopupSubscriptions();
			// DisposeIfNotNull covers a controller that ended before the popup was created.
			_videoPopup.DisposeIfNotNull();
			_game.Paused -= OnGamePaused;
		}

		private void StopController()
		{
			Log.Info("InApp closed because controller has been stopped.");
			Complete(InAppPopupResult.Close);
		}

		/// <summary>
		/// Logs the error, reports a load failure with the last connected network type and
		/// completes with Fail. When this is reached from a failed player creation, _videoType is
		/// still 0, because it is set only after success.
		/// </summary>
		private void FailController(string message)
		{
			Log.Error(message);
			_analytics.LogEvent(
				_analytics
					.CreateEventBuilder(InAppEvents.VideoInappLoadFailedEvent(_inApp, _appSettings.LastConnectedNetworkStatus.Type.ToString(), _videoType))
					.ApplyFunnel("transaction")
					.Build());
			Complete(InAppPopupResult.Fail);
		}
	}
}
