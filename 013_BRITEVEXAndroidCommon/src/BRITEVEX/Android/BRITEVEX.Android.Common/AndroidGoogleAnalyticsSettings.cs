/*
 * Gathers the main and errors tracking IDs from dynamic config, plus the vendor type and a display
 * version from device info. The version is built as "version (heightp/code)", e.g. "1.2.3
 * (720p/45)".
 */
using DynamicConfig;
using SYDENOR.Common.Resources;

namespace BRITEVEX.Android.Common
{
	public class AndroidGoogleAnalyticsSettings
	{
		public string TrackingId;
        public string ErrorsTrackingId;
		public string VendorType;
		public string AppVersion;

        public AndroidGoogleAnalyticsSettings(IDynamicConfig config, AndroidDeviceInfo deviceInfo, ResourceManager resourceManager)
        {
            TrackingId = config.Get<string>("other:ga_tracking_id");
            ErrorsTrackingId = config.Get<string>("other:errors_ga_tracking_id");
            VendorType = deviceInfo.VendorType;
            AppVersion = $"{deviceInfo.ApplicationVersion} ({resourceManager.CoordinateSystemHeight}p/{deviceInfo.VersionCode})";
        }
	}
}
