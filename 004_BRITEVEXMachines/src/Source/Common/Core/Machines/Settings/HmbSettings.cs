/*
 * Settings for the higher max bet tooltip: a cooldown read from dynamic config and the last time
 * the tooltip was shown, stored per user.
 */
using System;
using DynamicConfig;
using SYDENOR.Common;
using SYDENOR.Common.Settings;
using BRITEVEX.DynamicConfigConstants;

namespace BRITEVEX.Machines.Settings
{
    public class HmbSettings
    {
        public readonly TimeSpan TooltipShowCooldown;

        private readonly SettingProperty<long> _lastDateTimeHmbTooltipShown;

        public HmbSettings(UserSettingsProvider provider, IDynamicConfig dynamicConfig)
        {
            // The config value is parsed with the pattern days:hours:minutes.
            TooltipShowCooldown = dynamicConfig.GetTimeSpan("higher_max_bet:tooltip_cooldown_time", "dd\\:hh\\:mm");

            // Stored as ticks with default 0, so an unset value reads back as the earliest
            // DateTime value.
            _lastDateTimeHmbTooltipShown = provider.GetProperty(nameof(LastDateTimeHmbTooltipShown), 0L);
        }

        public DateTime LastDateTimeHmbTooltipShown
        {
            // The getter always marks the result as Utc, and the setter stores ticks as given, so
            // callers should pass UTC times.
            get { return new DateTime((long)_lastDateTimeHmbTooltipShown, DateTimeKind.Utc); }
            set { _lastDateTimeHmbTooltipShown.Value = value.Ticks; }
        }
    }
}
