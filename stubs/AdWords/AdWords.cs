// Stand-in for Google's AdWords conversion tracking SDK (Com.Google.Ads.Conversiontracking): it keeps the conversions reported.
using System.Collections.Generic;
using Android.Content;

namespace Com.Google.Ads.Conversiontracking
{
    public static class AdWordsAutomatedUsageReporter
    {
        public static readonly HashSet<string> Disabled = new HashSet<string>();
        public static void DisableAutomatedUsageReporting(Context context, string conversionId) { lock (Disabled) Disabled.Add(conversionId); }
    }

    public static class AdWordsConversionReporter
    {
        public static readonly List<(string id, string label, string value, bool repeatable)> Reported = new List<(string, string, string, bool)>();
        /// <summary>
        /// Only records the conversion in Reported and sends nothing, unlike the SDK, which reports
        /// it to Google. A non-repeatable id and label pair that is already recorded is dropped.
        /// </summary>
        public static void ReportWithConversionId(Context context, string conversionId, string label, string value, bool isRepeatable)
        {
            lock (Reported)
            {
                if (!isRepeatable && Reported.Exists(r => r.id == conversionId && r.label == label)) return;
                Reported.Add((conversionId, label, value, isRepeatable));
            }
        }
    }

    /// <summary>Takes the install referrer broadcast (the campaign's gclid) for conversion attribution.</summary>
    public class InstallReceiver : BroadcastReceiver
    {
        public static string Referrer { get; private set; }
        public override void OnReceive(Context context, Intent intent) => Referrer = intent.GetStringExtra("referrer") ?? Referrer;
    }
}
