/*
 * Persists the event streaming seed, and the UTC time it was last generated, through application
 * settings; both default to 0.
 */
using System;
using SYDENOR.Common;
using SYDENOR.Common.Settings;

namespace BRITEVEX.Shared.Analytics
{
	public class EventStreamingSettings
	{
		private const string LastSeedGenerateDateKey = "LastSeedGenerateDate";
		private const string SeedKey = "Seed";

		private readonly SettingProperty<long> _seed;
		private readonly SettingProperty<long> _lastSeedGenerateDate;

		public EventStreamingSettings(ApplicationSettingsProvider settingsProvider)
		{
			_seed = settingsProvider.GetProperty(SeedKey, 0L);
			_lastSeedGenerateDate = settingsProvider.GetProperty(LastSeedGenerateDateKey, 0L);
		}

		public long Seed
		{
			get { return _seed.Value; }
			set { _seed.Value = value; }
		}

		public DateTime LastSeedGenerateDate
		{
			// Stored as raw ticks and always read back as UTC, because the value's Kind is
			// discarded when it is stored.
			get { return new DateTime(_lastSeedGenerateDate, DateTimeKind.Utc); }
			set { _lastSeedGenerateDate.Value = value.Ticks; }
		}
	}
}
