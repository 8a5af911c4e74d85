/*
 * Tests that AndroidSettingsMigrator moves an upgraded install's legacy shared preferences into
 * the new settings. The udid goes into AppSettings, and the login count kept for user 42 goes into
 * that user's GamerSettings as the launch count. HOME points to a temporary directory for the
 * length of the test, and the finally block restores it and deletes that directory.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Autofac;
using BRITEVEX.Android;
using BRITEVEX.Android.Common;
using BRITEVEX.Shared.Settings;
using SYDENOR.Common.Env;
using Xunit;

namespace Renvatra.Tests.Bootstrap
{
    [Collection("Android device")]
    public class SettingsMigrationTests
    {
        [Fact]
        public async Task An_upgraded_install_moves_its_legacy_preferences_into_the_app_and_user_settings()
        {
            var home = Path.Combine(Path.GetTempPath(), "renvatra-migration-" + Guid.NewGuid().ToString("N"));
            var oldHome = Environment.GetEnvironmentVariable("HOME");
            // The Personal folder the game directory opens from lies under HOME, so the settings
            // files go into the temporary home.
            Environment.SetEnvironmentVariable("HOME", home);
            Directory.CreateDirectory(Path.Combine(home, "Documents"));
            try
            {
                var activity = new Activity();
                // Legacy preferences as an older install left them: user_id names user 42, and
                // login_count_for_42 holds that user's count of 7.
                using (var editor = activity.GetSharedPreferences("com.telrania.renvatra.sharedprefs", FileCreationMode.Private).Edit())
                    editor.Clear().PutString("firstInstallationVersion", "1.0").PutString("udid", "U-1")
                          .PutString("user_id", "42").PutInt("login_count_for_42", 7).Commit();
                var gameDirectory = new SyncPclStorage.NET.SyncStorage().OpenDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Personal));
                var appSettings = new AppSettings(new ApplicationSettingsProvider(new FilePerKeyValueStorage(gameDirectory.Subdirectory("Settings"))));
                var builder = new ContainerBuilder();
                builder.RegisterInstance(appSettings);
                builder.RegisterInstance(new GoogleDeviceInfo(activity)).As<BRITEVEX.Shared.Common.IDeviceInfo>();

                // The migrator reads the preferences through the activity and the device info and
                // app settings through the container.
                Assert.True(await new AndroidSettingsMigrator(activity, builder.Build()).Migrate());

                Assert.Equal("U-1", appSettings.Udid.Value);
                // The user's settings are read from Settings_42, named after the legacy user_id,
                // so 7 there shows the count was moved to that user.
                var gamer = new GamerSettings(new UserSettingsProvider(new FilePerKeyValueStorage(gameDirectory.Subdirectory("Settings_42"))));
                Assert.Equal(7, gamer.LaunchCount.Value);
            }
            finally
            {
                Environment.SetEnvironmentVariable("HOME", oldHome);
                if (Directory.Exists(home)) Directory.Delete(home, true);
            }
        }
    }
}
