/*
 * Compares a given app version with the stored "LastLaunchAppVersion" setting. Init must supply
 * the settings provider factory before any check.
 */
using SYDENOR.Common.Settings;
using System;

namespace BRITEVEX.Arena.Bootstrap
{
    public static class CrashActualityChecker
    {
        private static Func<ApplicationSettingsProvider> settingsProvider;

        public static void Init(Func<ApplicationSettingsProvider> applicationSettingsProvider)
        {
            settingsProvider = applicationSettingsProvider;
        }

        public static bool CheckCrashActuality(string appVersion)
        {
            var lastLaunchAppVersion = settingsProvider().GetProperty<string>("LastLaunchAppVersion", "1.0.0");

            // When nothing is stored the value is "1.0.0". On a mismatch the stored version is
            // overwritten and false is returned, so the next call with the same version returns
            // true.
            if (!lastLaunchAppVersion.Value.Equals(appVersion))
            {
                lastLaunchAppVersion.Value = appVersion;
                return false;
            }

            return true;
        }
    }
}
