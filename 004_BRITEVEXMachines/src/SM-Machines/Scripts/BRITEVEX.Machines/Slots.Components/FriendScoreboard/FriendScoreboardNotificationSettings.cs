/*
 * Gathers friend scoreboard notification settings. A minimum level and a cooldown are read once
 * from dynamic config at construction. The time a friend-passing notice was last shown is stored
 * per user as ticks.
 */
using System;
using DynamicConfig;
using JetBrains.Annotations;
using BRITEVEX.Shared.Settings;

namespace BRITEVEX.Machines.Slots.Components.FriendScoreboard
{
    public class FriendScoreboardNotificationSettings
    {
        private readonly SettingProperty<long> _friendPassingNotificationShownLastDateProperty;

        public readonly int TopWinNotificationMinLevel;
        public readonly TimeSpan FriendPassingNotificationCoolDown;

        public FriendScoreboardNotificationSettings([NotNull] UserSettingsProvider provider,
            [NotNull] IDynamicConfig dynamicConfig)
        {
            // With no stored value the default is DateTime.MinValue ticks, so the getter returns
            // DateTime.MinValue until a value is set.
            _friendPassingNotificationShownLastDateProperty =
                provider.GetProperty("FriendPassingNotificationShownLastDate", DateTime.MinValue.Ticks);

            TopWinNotificationMinLevel = dynamicConfig.Get<int>("friend_scoreboard:top_win_notification_min_level");
            // The config value is whole hours; for example 24 gives a one-day cooldown.
            FriendPassingNotificationCoolDown =
                TimeSpan.FromHours(dynamicConfig.Get<int>("friend_scoreboard:friend_passing_notification_cooldown"));
        }

        /// <summary>
        /// Round-trips through ticks, so the DateTime Kind is not kept and reads back as
        /// Unspecified.
        /// </summary>
        public DateTime FriendPassingNotificationShownLastDate
        {
            get { return new DateTime(_friendPassingNotificationShownLastDateProperty.Value); }
            set { _friendPassingNotificationShownLastDateProperty.Value = value.Ticks; }
        }
    }
}
