/*
 * Decides on start whether to show the rate-us popup, using ApproveTrigger, which reads and
 * updates the counters held in RateUsSettings. When approved, it tracks the view, creates the
 * popup remotely and shows it. A completed popup marks the app as rated and opens the marketplace
 * rate page; any other outcome increments the close count. The controller always completes with
 * the approval decision, whatever the popup outcome.
 */
using System;
using Evtero;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Env;
using SYDENOR.Common.UI;
using BRITEVEX.Shared.Analytics;
using BRITEVEX.Shared.Assets;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Logging;
using XLog;

namespace BRITEVEX.Shared.RateUs
{
	#region Controller

	public class RateUsController : UIControllerWithResultBase<bool>, ICommandFactoryAware
	{
		private const LogCategory BaseCategory = LogCategory.Feature;
		private static readonly Logger Log = LogManager.Default.GetLogger("RateUsController");

		private readonly IApplicationMarketplace _applicationMarketplace;
		private readonly RateUsSettings _rateUsSettings;
		private readonly RenvatraAnalytics _analytics;
		private readonly ICommandFactory _commandFactory;

		/// <summary>
		/// This flag works once: ApproveTrigger clears it, so the next start goes through the
		/// normal checks again.
		/// </summary>
		public bool ForceOpen;
		/// <summary>
		/// Passed to CreateRemote to control how failures while creating the popup are handled.
		/// </summary>
		public bool SupressErrors = true;

		public RateUsController(IOverlayFactory overlayFactory, UIFactory uiFactory, IApplicationMarketplace applicationMarketplace, RateUsSettings rateUsSettings, RenvatraAnalytics analytics, ICommandFactory commandFactory)
			: base(uiFactory, overlayFactory)
		{
			_applicationMarketplace = applicationMarketplace;
			_rateUsSettings = rateUsSettings;
			_analytics = analytics;
			_commandFactory = commandFactory;
		}

		#region implemented abstract members of UIController

		public override bool HasFastInitialization
		{
			get { return true; }
		}

		public ICommandFactory CommandFactory
		{
			get { return _commandFactory; }
		}

		protected override void OnInitialize()
		{
		}

		protected override async void OnStart()
		{
			Log.Info(BaseCategory | LogCategory.Init, string.Format("TriggersCount: {0}", _rateUsSettings.TriggersCount.Value));
			Log.Info(BaseCategory | LogCategory.Init, string.Format("CloseCount: {0}", _rateUsSettings.CloseCount.Value));
			Log.Info(BaseCategory | LogCategory.Init, string.Format("MaxCloseCount: {0}", _rateUsSettings.MaxCloseCount));
			Log.Info(BaseCategory | LogCategory.Init, string.Format("Interval: {0}", _rateUsSettings.Interval));

			var approveTrigger = ApproveTrigger();

			if (approveTrigger)
			{
				_analytics.TrackUI("/rate_us_popup/");

				var result = await this.CreateRemote(() => _uiFactory.CreateAndInitialize<RateUsPopup>(), SupressErrors);

				// If creation does not complete, neither a confirmation nor a decline is recorded,
				// so CloseCount stays unchanged.
				if (result.IsCompleted)
				{
					var popupResult = await this.ShowPopup(result.Result);

					if (popupResult.IsCompleted)
					{
						RateConfirmed();

						_applicationMarketplace.OpenRatePage();
					}
					else
					{
						RateDeclined();
					}
				}
			}

			// A true result therefore means the popup was approved, even if it failed to open or
			// the user declined.
			Complete(approveTrigger);
		}

		protected override void OnStop()
		{
		}

		protected override void OnDispose()
		{
		}

		/// <summary>
		/// The checks run in this order: forced open, already rated, close limit reached, then the
		/// trigger interval. Example with Interval 10: triggers 1 to 9 return false, the 10th
		/// returns true and resets the count to 0, so the popup appears on every tenth trigger.
		/// </summary>
		private bool ApproveTrigger()
		{
			if (ForceOpen)
			{
				Log.Info(LogCategory.Feature, "Opening popup from Settings anyway");
				ForceOpen = false;
				return true;                
			}

			if (_rateUsSettings.AlreadyRated)
			{
				Log.Info(LogCategory.Feature, "User has already reated the current app version");
				return false;
			}

			// With the default MaxCloseCount of 3, the popup stops appearing after three declines
			// unless it is forced open.
			if (_rateUsSettings.CloseCount >= _rateUsSettings.MaxCloseCount)
			{
				Log.Info(LogCategory.Feature, string.Format("Current close count '{0}' >= Max close count '{1}'", _rateUsSettings.CloseCount.Value, _rateUsSettings.MaxCloseCount));
				return false;
			}

			// The counter is incremented only after the blocking checks, so users who have rated
			// or hit the close limit do not accumulate triggers.
			_rateUsSettings.TriggersCount.Value += 1;

			Log.Info(LogCategory.Feature, string.Format("Current triggers count: {0}", _rateUsSettings.TriggersCount.Value));

			if (_rateUsSettings.TriggersCount.Value < _rateUsSettings.Interval)
			{
				Log.Info(LogCategory.Feature, string.Format("Current triggers count '{0}' < interval '{1}'", _rateUsSettings.TriggersCount.Value, _rateUsSettings.Interval));
				return false;
			}

			Log.Info(LogCategory.Feature, "Reset current triggers count to '0'");
			_rateUsSettings.TriggersCount.Value = 0;

			return true;
		}

		private void RateConfirmed()
		{
			_rateUsSettings.AlreadyRated.Value = true;

			_analytics.TrackUI("/rate_us_popup/rate_confirm/");
		}

		private void RateDeclined()
		{
			_rateUsSettings.CloseCount.Value += 1;

			_analytics.TrackUI("/rate_us_popup/rate_decline/");
		}
		#endregion
	}

	#endregion
}
