using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using DynamicConfig;
using DynamicConfigTokenizer.JSON;
using SYDENOR.Common.Env;
using BRITEVEX.Machines.Slots.Components.FriendScoreboard;
using BRITEVEX.Shared.Settings;
using Xunit;

namespace Renvatra.Tests.Machines
{
    // When a machine shows the friend scoreboard's toasts: the top-win one from a level, the friend-passing one at most
    // once a cool-down (hours in the dynamic config).
    public class FriendScoreboardNotificationSettingsTests : IDisposable
    {
        private readonly string _root = Path.Combine(Path.GetTempPath(), "renvatra-friendscoreboard-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(_root)) Directory.Delete(_root, true);
        }

        [Fact]
        public void The_top_win_level_and_the_friend_passing_cool_down_in_hours_come_from_the_dynamic_config()
        {
            var config = DynamicConfigFactory.CreateConfig(new JsonDynamicConfigTokenizer(), new MemoryStream(Encoding.UTF8.GetBytes(
                @"{ ""friend_scoreboard"": { ""top_win_notification_min_level"": 15, ""friend_passing_notification_cooldown"": 6 } }")));
            config.Build(new DynamicConfigOptions { Prefixes = new List<string>() });
            SyncPclStorage.SyncStorage.Initialize(new SyncPclStorage.NET.SyncStorage());
            var storage = new FilePerKeyValueStorage(SyncPclStorage.SyncStorage.Provider.OpenDirectory(_root).Subdirectory("Settings_42"));

            var settings = new FriendScoreboardNotificationSettings(new UserSettingsProvider(storage), config);

            Assert.Equal(15, settings.TopWinNotificationMinLevel);
            Assert.Equal(TimeSpan.FromHours(6), settings.FriendPassingNotificationCoolDown);
            Assert.Equal(DateTime.MinValue, settings.FriendPassingNotificationShownLastDate);
        }
    }
}
