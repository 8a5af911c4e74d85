/*
 * Sends screen views, events, timings, errors and transactions to Google Analytics through a main
 * tracker and an errors tracker. Both trackers come from the settings object and carry its app
 * version. When the two tracking IDs are equal, one Tracker is shared and the _sameTrackers flag
 * stops events and timings from being sent twice. Errors go only to the errors tracker. Screens,
 * custom dimensions and transactions go only to the main tracker. The constructor also starts an
 * unawaited user-agent lookup that later logs one event.
 */
using System;
using System.Reactive.Linq;
using Android.Content;
using Android.Gms.Analytics;
using Android.Gms.Analytics.HitBuilders;
using BRITEVEX.Shared.Analytics;
using BRITEVEX.Shared.Payments.Service;

namespace BRITEVEX.Android.Common
{
	public class AndroidGoogleAnalytics : IGoogleAnalytics
	{
        private readonly UserAgentProvider _userAgentProvider;
		private readonly string _vendorType;
		private readonly Tracker _tracker;
	    private readonly Tracker _errorTracker;
	    /// <summary>
	    /// True only when both tracking IDs matched in the constructor and _errorTracker is the
	    /// same instance as _tracker.
	    /// </summary>
	    private readonly bool _sameTrackers;

        public AndroidGoogleAnalytics(Context context, AndroidGoogleAnalyticsSettings settings, 
            UserAgentProvider userAgentProvider)
		{
            _userAgentProvider = userAgentProvider;
			_vendorType = settings.VendorType;
			var analytics = GoogleAnalytics.GetInstance(context);

			_tracker = analytics.NewTracker(settings.TrackingId);
			_tracker.SetAppVersion(settings.AppVersion);

            if (settings.TrackingId == settings.ErrorsTrackingId) {
                _errorTracker = _tracker;
                _sameTrackers = true;
            }
            else {
                _errorTracker = analytics.NewTracker(settings.ErrorsTrackingId);
                _errorTracker.SetAppVersion(settings.AppVersion);
            }
			
		    // The constructor does not wait for this; the event is sent whenever the provider's
		    // task completes.
		    SendUserAgent();
		}

        private async void SendUserAgent()
        {
            var ua = await _userAgentProvider.GetUserAgent();
            // A null or empty user agent sends nothing; otherwise it becomes the label of a
            // Device/UserAgent event with value 1.
            if (!string.IsNullOrEmpty(ua))
            {
                LogEvent("Device", "UserAgent", ua, 1);
            }
        }

        public void LogScreen(string screen)
		{
			// The screen name is set on the tracker itself, so it also stays on later hits from
			// this tracker.
			_tracker.SetScreenName(screen);
			_tracker.Send(new AppViewBuilder().Build());
		}

		public void LogEvent(string category, string name)
		{
			// The short overloads send an empty label and a value of 0.
			LogEvent(category, name, string.Empty, 0);
		}

		public void LogEvent(string category, string name, string label)
		{
			LogEvent(category, name, label, 0);
		}

		public void LogEvent(string category, string name, string label, int value)
		{
			_tracker.Send(new EventBuilder()
				.SetCategory(category)
				.SetLabel(label)
				.SetAction(name)
				.SetValue(value)
				.Build());

            // Events are duplicated to the errors tracker only when it is a separate instance.
            if (!_sameTrackers) {
                _errorTracker.Send(new EventBuilder()
                    .SetCategory(category)
                    .SetLabel(label)
                    .SetAction(name)
                    .SetValue(value)
                    .Build());
            }
		}

		public void LogTiming(TimeSpan time, string category, string variable, string label)
		{
			_tracker.Send(new TimingBuilder()
				.SetCategory(category)
				.SetLabel(label)
				.SetVariable(variable)
				.SetValue((long)time.TotalMilliseconds)
				.Build());
		    
            if (!_sameTrackers) {
                _errorTracker.Send(new TimingBuilder()
                    .SetCategory(category)
                    .SetLabel(label)
                    .SetVariable(variable)
                    .SetValue((long)time.TotalMilliseconds)
                    .Build());
            }
		}

		public void LogError(string message)
		{
            _errorTracker.Send(new ExceptionBuilder().SetDescription(message).Build());
		}

		public void LogException(Exception ex)
		{
			LogError(ex.ToString());
		}

		public void SetVariable(int index, string value)
		{
			var builder = new AppViewBuilder();
			// The custom dimension is attached to a screen-view hit that is sent immediately.
			builder.SetCustomDimension(index, value);
			_tracker.Send(builder.Build());
		}

        public void SendTransaction(IPayment payment, string productType, double cost)
        {
			// Revenue is cost times one million, e.g. 0.99 becomes 990000, and the currency code
			// is fixed to USD.
			_tracker.Send(new TransactionBuilder()
				.SetTransactionId(payment.TransactionId)
				.SetAffiliation(_vendorType)
				.SetRevenue(cost * 1000 * 1000)
				.SetCurrencyCode("USD")
				.Build());
        }
	}
}
