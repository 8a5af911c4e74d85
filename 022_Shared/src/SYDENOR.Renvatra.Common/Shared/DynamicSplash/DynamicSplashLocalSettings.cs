/*
 * Holds two settings persisted from the last session: whether the dynamic splash was on, and which
 * background asset URL it used. Both are fetched from the settings provider by key, defaulting to
 * false and an empty string.
 */
using SYDENOR.Common;
using SYDENOR.Common.Settings;

namespace BRITEVEX.CommonViews.Splash
{
    public class DynamicSplashLocalSettings
    {
        public readonly SettingProperty<bool> IsDynamicSplashOnInLastSession;
        public readonly SettingProperty<string> BackgroundAssetsUrlInLastSession;

        public DynamicSplashLocalSettings(ApplicationSettingsProvider settingsProvider)
        {
            IsDynamicSplashOnInLastSession = settingsProvider.GetProperty("IsFeatureOnInLastSession", false);
            BackgroundAssetsUrlInLastSession = settingsProvider.GetProperty("UrlInLastSessionNew", string.Empty);
        }
    }
}
