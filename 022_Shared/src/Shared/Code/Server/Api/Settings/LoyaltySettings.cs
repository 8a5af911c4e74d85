/*
 * Binds the loyalty user settings stored under Loyalty. keys. The defaults are Bronze status, 0
 * points, not initialized and status change handled. The constructor clamps both status properties
 * with Normalize and reassigns them, so an out-of-range stored status is corrected as soon as the
 * settings object is made.
 */
using SYDENOR.Common;
using SYDENOR.Common.Settings;
using BRITEVEX.Trs.API.Model.Loyalty;
namespace BRITEVEX.Trs.API.Settings
{
    public class LoyaltySettings
    {
        public readonly SettingProperty<LoyaltyStatus> SocialStatus;
        public readonly SettingProperty<long> StatusPoints;
        public readonly SettingProperty<bool> IsStatusInitialized;
        public readonly SettingProperty<bool> StatusChangeHandled;
        public readonly SettingProperty<LoyaltyStatus> OldSocialStatus;

        public LoyaltySettings(UserSettingsProvider provider)
        {
            SocialStatus = provider.GetProperty<LoyaltyStatus>("Loyalty.SocialStatus", LoyaltyStatus.Bronze);
            SocialStatus.Value = SocialStatus.Value.Normalize();
            StatusPoints = provider.GetProperty("Loyalty.StatusPoints", 0L);
            IsStatusInitialized = provider.GetProperty("Loyalty.IsStatusInitialized", false);
            StatusChangeHandled = provider.GetProperty("Loyalty.StatusChangeHandled", true);
            OldSocialStatus = provider.GetProperty<LoyaltyStatus>("Loyalty.OldSocialStatus", LoyaltyStatus.Bronze);
            OldSocialStatus.Value = OldSocialStatus.Value.Normalize();
        }
    }
}
