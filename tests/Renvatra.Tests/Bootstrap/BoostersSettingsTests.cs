/*
 * Tests BoostersSettings. The Boost me levels are read from a JSON dynamic config, and the Bonanza
 * tooltip flag is stored in file-per-key storage under a subdirectory named for the user id. Each
 * test instance works in its own temporary root, which Dispose deletes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using DynamicConfig;
using DynamicConfigTokenizer.JSON;
using SYDENOR.Common.Env;
using BRITEVEX.Shared.Boosters;
using BRITEVEX.Shared.Settings;
using Xunit;

namespace Renvatra.Tests.Bootstrap
{
    public class BoostersSettingsTests : IDisposable
    {
        private readonly string _root = Path.Combine(Path.GetTempPath(), "renvatra-boosters-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(_root)) Directory.Delete(_root, true);
        }

        /// <summary>
        /// Builds a new settings object on each call over the same root, so a later call for the
        /// same user reads what an earlier one wrote to disk.
        /// </summary>
        private BoostersSettings Settings(string userId)
        {
            // A config whose boosters section gives 20 as the start level and 4 and 9 as the last
            // digits.
            var config = DynamicConfigFactory.CreateConfig(new JsonDynamicConfigTokenizer(), new MemoryStream(Encoding.UTF8.GetBytes(
                @"{ ""boosters"": { ""level_boom_show_boost_me_start_level"": 20, ""level_boom_show_boost_me_level_last_digit"": [ 4, 9 ] } }")));
            config.Build(new DynamicConfigOptions { Prefixes = new List<string>() });
            // The storage provider is set before the directory is opened from it.
            SyncPclStorage.SyncStorage.Initialize(new SyncPclStorage.NET.SyncStorage());
            var storage = new FilePerKeyValueStorage(SyncPclStorage.SyncStorage.Provider.OpenDirectory(_root).Subdirectory("Settings_" + userId));
            return new BoostersSettings(config, new UserSettingsProvider(storage));
        }

        [Fact]
        public void Boost_me_levels_come_from_the_config_and_a_seen_tooltip_stays_seen_for_that_user_only()
        {
            var settings = Settings("42");
            Assert.Equal(20, settings.LevelBoomShowBoostMeStartLevel);
            Assert.Contains(9, settings.LevelBoomShowBoostMeLevelLastDigit);
            Assert.False(settings.HasSeenBonanzaGiveYourMoreTooltip);
            settings.MarkBonanzaGiveYourMoreTooltipShown(true);

            // A fresh object for user 42 finds the flag on disk; user 43's own subdirectory holds
            // none.
            Assert.True(Settings("42").HasSeenBonanzaGiveYourMoreTooltip);
            Assert.False(Settings("43").HasSeenBonanzaGiveYourMoreTooltip);
        }
    }
}
