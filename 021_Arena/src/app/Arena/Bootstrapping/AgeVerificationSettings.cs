/*
 * Gathers every age verification parameter at construction: fixed rules come from dynamic config
 * and persisted counters from application settings. The rules are read once and stay constant for
 * the object's lifetime. The SettingProperty fields are live handles, so values written through
 * them by the controller persist across sessions.
 */
using System;
using System.Globalization;
using DynamicConfig;
using SYDENOR.Common;
using SYDENOR.Common.Settings;

namespace BRITEVEX.Arena
{
	public class AgeVerificationSettings
	{
		public readonly bool Enabled;
		public readonly int MinimalAge;
		public readonly int ConsecutiveTries;
		public readonly TimeSpan Timeout;
		public readonly bool AutohideKeyboard;

		public readonly SettingProperty<int> CurrentTry;
		public readonly SettingProperty<DateTime?> LockoutStartDateTime;
		public readonly SettingProperty<int> LastVerifiedAge;
		public readonly SettingProperty<bool> LockoutStarted;

		public AgeVerificationSettings(IDynamicConfig dynamicConfig, ApplicationSettingsProvider applicationSettingsProvider, bool standMode)
		{
			var age_verification_timeout = dynamicConfig.Get<string>("age_verification:timeout");
			// The timeout must be given as days:hours:minutes, so "00:04:00" means four hours and
			// "01:00:30" means one day and thirty minutes. A value that doesn't match the pattern
			// makes ParseExact throw, and the constructor fails with it.
			Timeout = TimeSpan.ParseExact(age_verification_timeout, @"dd\:hh\:mm", CultureInfo.InvariantCulture);
			Enabled = dynamicConfig.Get<bool>("age_verification:enabled");
			MinimalAge = dynamicConfig.Get<int>("age_verification:minimal_age");
			ConsecutiveTries = dynamicConfig.Get<int>("age_verification:consecutive_tries");
			AutohideKeyboard = dynamicConfig.Get<bool>("age_verification:autohide_keyboard");

			// The counter starts at 1, so the first attempt counts as try 1 when it is compared
			// against ConsecutiveTries.
			CurrentTry = applicationSettingsProvider.GetProperty("AgeVerification_CurrentTry", defaultValue: 1);
			LockoutStarted = applicationSettingsProvider.GetProperty("AgeVerification_LockoutStarted", defaultValue: false);
			LockoutStartDateTime = applicationSettingsProvider.GetProperty<DateTime?>("AgeVerififaction_LockoutStartDateTime");
			// With the default of 0, the user counts as unverified unless MinimalAge is 0 or less.
			LastVerifiedAge = applicationSettingsProvider.GetProperty("AgeVerification_LastVerifiedAge", defaultValue: 0);
		}
	}
}
