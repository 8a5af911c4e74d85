/*
 * Turns Android intents into a key-value dictionary that is passed to the base class's
 * TryRaiseDataReceivedEvent. The constructor subscribes to the aggregator's new-intent stream and
 * then handles the activity's current intent itself.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Core.Http;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common;

namespace BRITEVEX.Android.Common
{
	public class AndroidParamsMapper : ParamsMapperBase
    {
	    private readonly IDisposable _onNewIntentReplay;
        public AndroidParamsMapper(Activity activity, AndroidEventAggregator androidEventAggregator, RootEventAggregator rootEventAggregator) : base(rootEventAggregator)
		{
			// Kept so that Dispose can end the subscription.
			_onNewIntentReplay = androidEventAggregator.OnNewIntentReplay.Subscribe(HandleIntent);
            HandleIntent(activity.Intent);
		}

		public void HandleIntent(Intent intent)
		{
			if (intent == null) return;

            var dict = UriUtil.ParseQueryString(intent.DataString, false);
            if (intent.Extras != null) {
                var keys = intent.Extras.KeySet();
                foreach (var key in keys) {
                    var val = intent.Extras.Get(key);
                    // Query-string parameters are added first and win on duplicate keys; null
                    // extras are skipped, and other extras are stored as their ToString text.
                    if (val != null && !dict.ContainsKey(key))
                        dict.Add(key, val.ToString());
                }
            }

            TryRaiseDataReceivedEvent(dict);
		}
		public override void Dispose()
		{
			_onNewIntentReplay.Dispose ();
		}
	}
}
