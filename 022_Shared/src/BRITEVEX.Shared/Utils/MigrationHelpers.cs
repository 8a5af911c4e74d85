/*
 * Moves settings from a legacy store into the current settings objects, then removes the old data,
 * leaving platform details to subclasses. MigrateAndCleanup calls Migrate and, only when that
 * returns true, starts Cleanup on a background task without awaiting it. Migrate first copies
 * app-wide values into AppSettings resolved from the container. It then copies per-user values
 * into a settings directory for each user the subclass reports. Cleanup empties the legacy
 * settings and three directories, each step in its own try so that one failure does not stop the
 * rest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Threading.Tasks;
using Autofac;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.RateUs;
using BRITEVEX.Shared.Settings;
using SYDENOR.Common.Env;
using BRITEVEX.Shared.Loyalty;
using SyncPclStorage;


namespace BRITEVEX.Shared.Utils
{
    public abstract class LegacySettingsMigrator
    {
        /// <summary>
        /// Holds the key names used to read the legacy store. The subclass fills them in
        /// SetupMigratedSettings at the start of Migrate.
        /// </summary>
        public MigratedSettings Settings { get; private set; }
        protected IContainer Container { get; private set; }


        protected LegacySettingsMigrator(IContainer container)
        {
            Container = container;
            Settings = new MigratedSettings();
        }

        /// <summary>
        /// This method is async void, so nothing can await it or observe its errors, and the catch
        /// keeps an exception from escaping. Cleanup runs on the thread pool and this method does
        /// not wait for it.
        /// </summary>
        public async void MigrateAndCleanup()
        {
            try
            {
                var shouldClean = await Migrate();
                if (shouldClean)
                {
                    Task.Run((Action) Cleanup);
                }
            }
            catch (Exception ex)
            {
                SafeLog("CRITICAL: " + ex.Message);
            }
        }

        /// <summary>
        /// Returns false, so that no cleanup follows, in three cases: a fresh installation, an app
        /// that has already launched more than once, or an unexpected error. A failure in the
        /// app-settings step or for a single user is logged and skipped, and the method still
        /// returns true.
        /// </summary>
        public async Task<bool> Migrate()
        {
            try
            {
                // The using disposes the legacy provider on every exit, including the early
                // returns.
                using (var legacySettings = GetLegacySettingsProvider())
                {
                    // Settings must be filled before FreshInstallation and the later lookups,
                    // because they read their key names from it.
                    SetupMigratedSettings(Settings);
                    if (FreshInstallation(legacySettings))
                        return false;

                    var gameDirectory = CreateGameDirectory();


                    try
                    {
                        if (!MigrateAppSettings(legacySettings))
                            return false;
                    }
                    catch (Exception)
                    {
                        SafeLog("FAILED MIGRATE APP SETTINGS");
                    }

                    var userIds = await CollectUsers(legacySettings);

                    if (userIds != null)
                    {
                        foreach (var userId in userIds)
                        {
                            // Blank or whitespace user ids are skipped. An exception for one user
                            // is logged and the loop moves on to the next.
                            if (!string.IsNullOrWhiteSpace(userId))
                            {
                                try
                                {
                                    MigrateUserSettings(legacySettings, gameDirectory, userId);
                                    MigrateUserPerVersionSetting(legacySettings, gameDirectory, userId);
                                }
                                catch (Exception)
                                {
                                    SafeLog("FAILED FOR USER " + userId);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SafeLog("CRITICAL: " + ex.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Each of the four steps has its own try, so a failure in one is logged and the others
        /// still run.
        /// </summary>
        public void Cleanup()
        {
            try
            {
                CleanupLegacySettings();
            }
            catch (Exception ex)
            {
                SafeLog("LEGACY SETTINGS CLEANUP FAILED: " + ex.Message);
            }

            try
            {
                CleanupDir(GetCacheDir());
            }
            catch (Exception ex)
            {
                SafeLog("CACHE DIR CLEANUP FAILED: " + ex.Message);
            }

            try
            {
                CleanupDir(GetGameCacheDir());
            }
            catch (Exception ex)
            {
                SafeLog("EXTERNAL CACHE CLEANUP FAILED: " + ex.Message);
            }

            try
            {
                CleanupDir(GetGameFilesDir());
            }
            catch (Exception ex)
            {
                SafeLog("EXTERNAL FILES CLEANUP FAILED: " + ex.Message);
            }
        }

        /// <summary>
        /// Deletes each non-hidden entry directly inside the directory but keeps the directory
        /// itself. The Hidden check applies only at this top level, because DeleteRecursively also
        /// removes hidden items further down.
        /// </summary>
        protected void CleanupDir(ILegacyFileSystemItem item)
        {
            if (item == null || !item.Exists || !item.Directory)
                return;

            var dir = item.List();
            if (dir == null || dir.Count == 0)
                return;

            foreach (var ko in dir)
            {
                if (!ko.Hidden)
                {
                    DeleteRecursively(ko);
                }
            }
        }

        /// <summary>
        /// Logs a missing item or a false result from Delete and swallows any exception, so one
        /// failed delete never stops a recursive pass.
        /// </summary>
        protected void SilentDelete(ILegacyFileSystemItem file)
        {
            if (file == null)
                return;

            try
            {
                if (!file.Exists)
                {
                    SafeLog("NOT EXISTS " + file.AbsolutePath);
                    return;
                }

                if (file.Delete() == false)
                {
                    SafeLog("FAILED TO DELETE " + file.AbsolutePath);
                }
            }
            catch (Exception)
            {
                
            }
        }

        /// <summary>
        /// Works depth first, removing a directory's children before the directory so that it is
        /// empty when its own delete is attempted. A null child list still leads to the delete
        /// attempt.
        /// </summary>
        protected void DeleteRecursively(ILegacyFileSystemItem item)
        {
            if (item == null)
            {
                return;
            }
            if (item.File)
            {
                SilentDelete(item);
                return;
            }
            var children = item.List();
            if (children != null)
            {
                foreach (var it in children)
                {
                    DeleteRecursively(it);
                }
            }
            SilentDelete(item);
        }

        private bool MigrateAppSettings(ILegacySettingsProvider legacySettings)
        {
            var appSettings = Container.Resolve<AppSettings>();
            // A launch count above one means the new settings are already in use. For example, a
            // count of 2 returns false, and Migrate then skips user migration and cleanup.
            if (appSettings.LaunchCount > 1)
            {
                return false;
            }
            if (legacySettings.Contains(Settings.Udid))
            {
                var value = legacySettings.GetString(Settings.Udid);
                // A blank legacy value does not overwrite the current one.
                if (!string.IsNullOrWhiteSpace(value))
                {
                    appSettings.Udid.Value = value;
                }
            }
            if (legacySettings.Contains(Settings.Guid))
            {
                var value = legacySettings.GetString(Settings.Guid);
                if (!string.IsNullOrWhiteSpace(value))
                {
                    appSettings.Guid.Value = value;
                }
            }
            if (legacySettings.Contains(Settings.LastLoginType))
            {
                var str = legacySettings.GetString(Settings.LastLoginType, string.Empty);
                // Legacy codes map to login modes. Any other string, including the empty default,
                // leaves LastLoginType unchanged.
                switch (str)
                {
                    case "FB":
                    case "FB_CH":
                        appSettings.LastLoginType.Value = LoginMode.SocialNetwork;
                        break;
                    case "SA":
                    case "SA_CH":
                        appSettings.LastLoginType.Value = LoginMode.Standalone;
                        break;
                }
            }
            if (legacySettings.Contains(Settings.NotificationsEnabled))
            {
                // The key is known to exist here, so the true default applies only if the read
                // itself yields no value.
                appSettings.NotificationsEnabled.Value = legacySettings.GetBoolean(Settings.NotificationsEnabled, true);
            }

            // Matches every key that starts with the legacy intro-screen key. The flag is set if
            // any of them holds true, and the loop stops at the first one that does.
            var keysed = legacySettings.Keys.Where(key => key.StartsWith(Settings.HasSeenTournamaniaStandaloneIntroScreen));
            foreach (string key in keysed)
            {
                if (legacySettings.GetBoolean(key))
                {
                    appSettings.HasSeenTournamaniaStandaloneIntroScreen.Value = true;
                    break;
                }
            }
            
            return true;
        }

        /// <summary>
        /// Writes into a per-user directory named from the user id; for example, user 42 gets
        /// Settings_42. The legacy reads pass the user id, so they take that user's values.
        /// </summary>
        private void MigrateUserSettings(ILegacySettingsProvider legacySettings, IDirectory gameDirectory, string userId)
        {
            var userDirectory = gameDirectory.Subdirectory("Settings_" + userId);
            var userSettingsProvider = new UserSettingsProvider(new FilePerKeyValueStorage(userDirectory));
            var gamerSettings = new GamerSettings(userSettingsProvider);
            gamerSettings.LaunchCount.Value = legacySettings.GetInt32(Settings.LaunchCount, 0, userId);
            gamerSettings.SoundsEnabled.Value = legacySettings.GetBoolean(Settings.SoundEnabled, false, userId);
            gamerSettings.ScreenLockDuringAutospin.Value = legacySettings.GetBoolean(Settings.ScreenLockDuringAutospin, false, userId);
            gamerSettings.TimesSeenPiggyBankInfoTooltip.Value = legacySettings.GetInt32(Settings.TimesSeenPiggyBankInfoTooltip, 0, userId);
            // Minus one is the default when the legacy store has no last opened game.
            gamerSettings.LastOpenGame.Value = legacySettings.GetInt32(Settings.LastOpenGame, -1, userId);
            gamerSettings.LastOpenGameClassicRoom.Value = legacySettings.GetInt32(Settings.LastOpenGameClassicRoom, -1, userId);
            gamerSettings.TimesSeenLottoPromo.Value = legacySettings.GetInt32(Settings.TimesSeenLottoPromo, 0, userId);
            gamerSettings.CountOfWallSharingsMade.Value = legacySettings.GetInt32(Settings.CountOfWallSharingsMade, 0, userId);
            gamerSettings.CollectedFacebookCoupons.Value = legacySettings.GetInt32(Settings.CollectedFacebookCoupons, 0, userId);
            gamerSettings.HasSeenWelcomeScreen.Value = legacySettings.GetBoolean(Settings.HasSeenWelcomeScreen, false, userId);

            var loyalty = new LoyaltySettings(userSettingsProvider);
            // The current and the old loyalty status both get the same legacy value, which is
            // Bronze when the key is absent.
            var oldStatus = (LoyaltyStatus)legacySettings.GetInt32(Settings.SocialStatus, (int)LoyaltyStatus.Bronze, userId);
            loyalty.SocialStatus.Value = oldStatus;
            loyalty.OldSocialStatus.Value = oldStatus;
            loyalty.StatusPoints.Value = legacySettings.GetInt32(Settings.StatusPoints, 0, userId);
        }

        /// <summary>
        /// The directory name also carries the installed app version; for example, user 42 on
        /// version 3.1 gets Settings_42_v.3.1. The rate-us values are read without a user id, so
        /// each user's copy receives the same shared values.
        /// </summary>
        private void MigrateUserPerVersionSetting(ILegacySettingsProvider sharedPrefs, IDirectory gameDirectory, string userId)
        {
            var deviceInfo = Container.Resolve<IDeviceInfo>();
            var userVersionDir = gameDirectory.Subdirectory("Settings_" + userId + "_v." + deviceInfo.ApplicationVersion);
            var storage = new FilePerKeyValueStorage(userVersionDir);
            var userPerVersionSettings = new UserPerVersionSettingsProvider(storage);
            var rateUsSettings = new RateUsSettings(new FakeDynamicConfig(), userPerVersionSettings);
            rateUsSettings.TriggersCount.Value = sharedPrefs.GetInt32(Settings.TriggersCount, 0);
            rateUsSettings.CloseCount.Value = sharedPrefs.GetInt32(Settings.CloseCount);
            rateUsSettings.AlreadyRated.Value = sharedPrefs.GetBoolean(Settings.AlreadyRated);
        }
        #region Utils

        protected abstract bool FreshInstallation(ILegacySettingsProvider settingsProvider);

        protected abstract void SetupMigratedSettings(MigratedSettings settings);

        protected abstract IDirectory CreateGameDirectory();

        protected abstract ILegacySettingsProvider GetLegacySettingsProvider();

        protected abstract Task<ICollection<string>> CollectUsers(ILegacySettingsProvider settingsProvider);

        protected abstract ILegacyFileSystemItem GetCacheDir();

        protected abstract ILegacyFileSystemItem GetGameCacheDir();

        protected abstract ILegacyFileSystemItem GetGameFilesDir();

        protected abstract void CleanupLegacySettings();

        protected abstract void Log(string text);

        /// <summary>
        /// Swallows any exception from Log, so logging inside the catch blocks above cannot throw
        /// again.
        /// </summary>
        protected void SafeLog(string text)
        {
            try
            {
                Log(text);
            }
            catch (Exception)
            {
            }
        }

        #endregion
    }
}
