/*
 * Checks that per-user settings survive being rebuilt. Each provider writes through a file-per-key
 * store in the Settings_42 subfolder of a temporary root, so a second provider built over the same
 * folder reads back only what the first one saved to disk.
 */
using System;
using System.IO;
using FilePerKeyValueStorage = Core.Settings.FilePerKeyValueStorage;
using Core.Storage;
using SYDENOR.Common.Env;
using SYDENOR.Common.Settings;
using BRITEVEX.Arena.Panels.Bottom.Icons;
using BRITEVEX.Machines.Settings;
using Xunit;

namespace Renvatra.Tests.Machines
{
    public class SettingsAndConverterTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new class instance for each test, so each test gets its own unique folder.
        /// Dispose removes the folder afterwards.
        /// </summary>
        private readonly string _root = Path.Combine(Path.GetTempPath(), "renvatra-usersettings-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(_root)) Directory.Delete(_root, true);
        }

        /// <summary>
        /// Each call makes a new provider with no state in memory, so any value it returns must
        /// have come from the files.
        /// </summary>
        private UserSettingsProvider UserSettings()
        {
            return new UserSettingsProvider(new FilePerKeyValueStorage(
                new FileSystemDirectory(_root).Subdirectory("Settings_42"), new JsonObjectSerializer()));
        }

        [Fact]
        public void Machine_popup_sharing_is_on_by_default_and_a_user_turning_it_off_is_read_back_after_restart()
        {
            var first = new MachinePopupSharingSettings(UserSettings());
            Assert.True(first.MachinePopupSharingEnabled.Value);
            first.MachinePopupSharingEnabled.Value = false;

            // Setting the value to false is enough for it to be persisted, with no explicit save
            // call.
            Assert.False(new MachinePopupSharingSettings(UserSettings()).MachinePopupSharingEnabled.Value);
        }

        [Fact]
        public void News_feed_tooltip_reminder_shows_once_per_user_across_restarts()
        {
            var settings = new NewsFeedIconSettings(UserSettings());
            Assert.True(settings.CanShowTooltipReminder());
            // One recorded appearance is enough to stop the reminder from showing again.
            settings.IncreaseTooltipAppearanceCounter();

            Assert.False(new NewsFeedIconSettings(UserSettings()).CanShowTooltipReminder());
        }
    }
}
