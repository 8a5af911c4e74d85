/*
 * Exposes the user's loyalty state as persistent setting properties, each obtained from a
 * UserSettingsProvider under a "Loyalty." key with a default value.
 */
namespace BRITEVEX.Shared.Loyalty
{
    using BRITEVEX.Shared.Settings;

    public class LoyaltySettings
    {
        public readonly SettingProperty<LoyaltyStatus> SocialStatus;
        public readonly SettingProperty<int> StatusPoints;

        public readonly SettingProperty<bool> IsStatusInitialized;
        public readonly SettingProperty<bool> StatusChangeHandled;
        public readonly SettingProperty<LoyaltyStatus> OldSocialStatus;

        public LoyaltySettings(UserSettingsProvider provider)
        {
            SocialStatus = provider.GetProperty("Loyalty.SocialStatus", LoyaltyStatus.Bronze);
            StatusPoints = provider.GetProperty("Loyalty.StatusPoints", 0);
            IsStatusInitialized = provider.GetProperty("Loyalty.IsStatusInitialized", false);
            // StatusChangeHandled defaults to true, while IsStatusInitialized defaults to false.
            // Both status properties default to Bronze, and points default to 0.
            StatusChangeHandled = provider.GetProperty("Loyalty.StatusChangeHandled", true);
            OldSocialStatus = provider.GetProperty("Loyalty.OldSocialStatus", LoyaltyStatus.Bronze);
        }
    }
}
