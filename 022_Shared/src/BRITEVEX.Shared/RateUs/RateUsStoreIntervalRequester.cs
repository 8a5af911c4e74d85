/*
 * Throttles the native store review request so it is asked at most once per Interval days. The
 * last request time is kept in user settings as Unix milliseconds, loaded in the constructor and
 * rewritten after each request. RequestReview checks requester availability, the native review
 * feature segment and the elapsed days before asking.
 */
using System;
using Evtero.Ext;
using SYDENOR.Common.Env;
using SYDENOR.Common.Settings;
using SYDENOR.Common.Time;
using SM.Segmentation.API;
using XLog;

namespace BRITEVEX.Shared.RateUs
{
	public class RateUsStoreIntervalRequester
	{
		private static readonly Logger Log = LogManager.Default.GetLogger(nameof(RateUsStoreIntervalRequester));

		private const string RequestedTimePropertyName = "RateUsNativeIntervalRequestedTimeStampMs";

		private readonly UserPerVersionSettingsProvider _userSettings;
		private readonly IDateTimeService _dateTimeService;
		private readonly IRateUsSettings _rateUsSettings;
		private readonly IFeatureProvider _featureProvider;
		private readonly IStoreReviewRequestor _storeReviewRequester;
		/// <summary>
		/// Stays MinValue when the constructor returns early, which makes the elapsed-days check
		/// pass.
		/// </summary>
		DateTime _lastRequestedDate = DateTime.MinValue;
		/// <summary>
		/// Counts whole elapsed days: with Interval 7, a request 6 days 23 hours ago gives Days 6
		/// and blocks.
		/// </summary>
		private bool CheckDateLastRequest => (_dateTimeService.UtcNow() - _lastRequestedDate).Days >= _rateUsSettings.Interval;
		private bool IsAvailable => _storeReviewRequester.IsAvailable && _featureProvider.IsSegmentIdEnabled(
										GameFeature.FEATURE_NATIVE_REVIEW_REQUEST) && CheckDateLastRequest;

		public RateUsStoreIntervalRequester(IStoreReviewRequestor storeReviewRequester,
			UserPerVersionSettingsProvider userSettings, IDateTimeService dateTimeService,
			IRateUsSettings rateUsSettings, IFeatureProvider featureProvider)
		{
			_storeReviewRequester = storeReviewRequester;
			_userSettings = userSettings;
			_dateTimeService = dateTimeService;
			_rateUsSettings = rateUsSettings;
			_featureProvider = featureProvider;

			// Skips reading the stored time when native review cannot happen anyway.
			if (!storeReviewRequester.IsAvailable || !_featureProvider.IsSegmentIdEnabled(GameFeature.FEATURE_NATIVE_REVIEW_REQUEST))
			{
				return;
			}

			var lastRequestedTimeStampPoperty = userSettings.GetProperty(RequestedTimePropertyName, 0L);
			_lastRequestedDate = lastRequestedTimeStampPoperty.Value.ToDateTime();
			Log.Info($"Last native review requested date is {_lastRequestedDate}. ShowingInterval is {_rateUsSettings.Interval} days.");
		}

		public void RequestReview()
		{
			if (IsAvailable)
			{
				Log.Info("Try to show the native rate window.");
				_storeReviewRequester.RequestReview();
				SaveLastRequestedDate();
			}
		}

		/// <summary>
		/// The in-memory date is updated along with the stored value so later calls in this session
		/// are throttled too.
		/// </summary>
		private void SaveLastRequestedDate()
		{
			_lastRequestedDate = _dateTimeService.UtcNow();
			var lastRequestedTimeStampPoperty = _userSettings.GetProperty(RequestedTimePropertyName, 0L);
			lastRequestedTimeStampPoperty.Value = _lastRequestedDate.ToUnixTimeTotalMilliseconds();
		}
	}
}
