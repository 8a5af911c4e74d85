/*
 * Reads the machine cleaner's minimum count, sticky machine ids and enabled flag from dynamic
 * config, and parses the expiration period from a 'd:hh:mm' string, keeping 14 days when parsing
 * fails.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using DynamicConfig;
using XLog;

namespace BRITEVEX.Shared.Settings
{
	public class MachinesCleanerSettings
	{
		public readonly int MinAvailableMachines;
		public readonly IList<int> StickyMachines;
		public readonly TimeSpan ExpirationPeriod = TimeSpan.FromDays(14.0);
		public bool IsSettingsEnabled;

		private static readonly Logger Log = LogManager.Default.GetLogger("MachinesCleanerSettings", null);

		public MachinesCleanerSettings(IDynamicConfig dynamicConfig) {
			MinAvailableMachines = dynamicConfig.Get<int>("machines_cleaner:min_available_machines");
			StickyMachines = dynamicConfig.GetListOf<int>("machines_cleaner:sticky_machines");
			IsSettingsEnabled = dynamicConfig.Get<bool>("machines_cleaner:is_settings_enabled");
			string text = dynamicConfig.Get<string>("machines_cleaner:expiration_period");
			// Days, hours and minutes separated by escaped colons: '3:12:30' parses to 3 days, 12
			// hours, 30 minutes.
			const string format = "d\\:hh\\:mm";
			try {
				ExpirationPeriod = TimeSpan.ParseExact(text, format, null, TimeSpanStyles.None);
			} catch (FormatException) {
				Log.Warn(string.Format("'{0}': Bad Format for '{1}'", new object[] {
					text,
					format
				}), null);
			} catch (OverflowException) {
				Log.Warn(string.Format("'{0}': Overflow", text), null);
			}
		}
	}
}
