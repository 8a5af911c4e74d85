/*
 * Controller that downloads a video into a stream behind a loading overlay, shows it in a
 * FeatureInfoVideoPopup, and logs analytics for impressions, failures and watch time. Start
 * launches the fire-and-forget ShowVideoInfo, whose branches end with Complete. Pausing the game
 * also completes the controller early, and the Paused subscription made in the constructor is
 * removed in OnDispose. With a debugger attached, a plain popup showing the URL replaces playback.
 */
using System;
using System.Threading.Tasks;
using Evtero;
using Evtero.Ext;
using Evtero.Scene.V3;
using BRITEVEX.CommonViews.Popups;
using BRITEVEX.AutofacExtensions.Controllers;
using SYDENOR.Common.View;
using BRITEVEX.Shared.FeatureInfoVideo.View;
using XLog;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Network;
using BRITEVEX.Analytics;
using BRITEVEX.Analytics.EventStreaming.Events;
using System.IO;

namespace BRITEVEX.Shared.FeatureInfoVideo.Controller
{
	public class FeatureInfoVideoController : SYDENOR.Common.Controllers.Infra.UIControllerWithResultBase
	{
		private static readonly Logger Log = LogManager.Default.GetLogger("FeatureInfoVideoController");

		private readonly Game _game;
		private readonly IWebLoader _webLoader;
		private readonly RenvatraAnalytics _analytics;

		/// <summary>
		/// These settings are read by ShowVideoInfo when Start runs, so they must be set before
		/// Start. The command sets all but EnableControls and EnableSkipButton, which stay false.
		/// </summary>
		public bool AllowToCloseManually = true;
		public string VideoUrl;
		public string VideoType;
		public bool ShouldCloseOnFinish;
		public bool EnableControls;
		public bool EnableSkipButton;

		public FeatureInfoVideoController(IUIFactory uiFactory,
			Game game,
			IWebLoader webLoader,
			RenvatraAnalytics analytics,
			IOverlayFactory overlayFactory) : base(uiFactory, overlayFactory)
		{
			_game = game;
			_webLoader = webLoader;
			_analytics = analytics;

			_game.Paused += OnGamePaused;
		}

		public override bool HasFastInitialization
		{
			get { return true; }
		}

		protected override void OnInitialize()
		{
		}

		protected override void OnStart()
		{
			ShowVideoInfo();
		}

		protected override void OnStop()
		{
		}

		protected override void OnDispose()
		{
			_game.Paused -= OnGamePaused;
		}

		private async void ShowVideoInfo()
		{
			if (System.Diagnostics.Debugger.IsAttached)
			{
				await this.CreateAndShowPopup(OverlayFactory, () => UIFactory.CreateAndInitialize<GenericPopup>()
					.WithOneButton(TextResources.AppResources.Popups_btnName_Ok, "Playing video")
					.WithText(VideoUrl));

				Complete(Unit.Nothing);
				return;
			}
			var stream = await GetVideoStream();
			if (stream != null)
			{
				var videoView = await this.Create(OverlayFactory,
					() => new FeatureInfoVideoPopup(_game, UIFactory, new ControlNode(_game))
						.WithData(new FeatureInfoVideoPopupData(stream, AllowToCloseManually, ShouldCloseOnFinish, EnableControls, EnableSkipButton)));
				// The popup is used only if the controller was not stopped meanwhile and the
				// creation task has finished; otherwise the case is logged as a load failure.
				if (IsControllerAlive && videoView.IsCompleted)
				{
					var videoPopup = videoView.Result;
					if (videoPopup.IsVideoReady)
					{
						// Watch time is the milliseconds from just before showing until the popup
						// closes. For example, start 1000 and close 6500 gives "5500", sent
						// together with whether the last frame was reached, as "1" or "0".
						var startWatchTs = DateTime.UtcNow.ToUnixTimeTotalMilliseconds();
						_analytics.LogEvent(ES.FeatureVideoImpressionSuccessEvent(VideoUrl, VideoType));
						await this.ShowPopup(videoPopup, null, null, StopToken);
						var wasTime = DateTime.UtcNow.ToUnixTimeTotalMilliseconds() - startWatchTs;
						_analytics.LogEvent(ES.FeatureVideoWatchedEvent(VideoUrl, VideoType, startWatchTs.ToString(),
							wasTime.ToString(), videoPopup.IsReachedEnd ? "1" : "0"));
					}
					else
					{
						LogError("Video not ready");
					}
					videoPopup.DisposeIfNotNull();
				}
				else
				{
					LogError("Can't load video popup");
				}
			}
			else
			{
				LogError("Can't load video stream");
			}
			Complete(Unit.Nothing);
		}

		/// <summary>
		/// Each failure is both logged and reported as an impression-fail analytics event carrying
		/// the error text.
		/// </summary>
		private void LogError(string error)
		{
			Log.Error(error);
			_analytics.LogEvent(ES.FeatureVideoImpressionFailEvent(VideoUrl, VideoType, error));
		}

		private async Task<Stream> GetVideoStream()
		{
			using (OverlayFactory.Show(ViewContext))
			{
				return await _webLoader.Load(VideoUrl, StopToken);
			}
		}

		public void OnGamePaused()
		{
			Log.Info("Close video feature video popup when Game on pause");
			Complete(Unit.Nothing);
		}
	}
}
