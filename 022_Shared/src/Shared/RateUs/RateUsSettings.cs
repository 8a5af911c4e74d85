/*
 * Holds the rate-us thresholds, read from dynamic config with defaults of 10 triggers and 3
 * closes. Also holds three per-user counters stored under fixed keys through the per-version
 * settings provider.
 */
using DynamicConfig;
using BRITEVEX.Shared.Settings;
namespace BRITEVEX.Shared.RateUs
{
	public class RateUsSettings
	{
		public readonly int Interval;
		public readonly int MaxCloseCount;

		public readonly SettingProperty<int> TriggersCount;
		public readonly SettingProperty<int> CloseCount;
		public readonly SettingProperty<bool> AlreadyRated;

		public RateUsSettings(IDynamicConfig dynamicConfig, UserPerVersionSettingsProvider userSettings)
		{
			TriggersCount = userSettings.GetProperty("RateUsTriggersCount", 0);
			CloseCount = userSettings.GetProperty("RateUsCloseCount", 0);
			AlreadyRated = userSettings.GetProperty("RateUsAlreadyRated", false);

			// An out argument is always written, so the default is applied after a failed lookup.
			if (!dynamicConfig.TryGet("rate_us:interval", out Interval))
			{
				Interval = 10;
			}
			if (!dynamicConfig.TryGet("rate_us:max_close", out MaxCloseCount))
			{
				MaxCloseCount = 3;
			}
		}
	}
}
