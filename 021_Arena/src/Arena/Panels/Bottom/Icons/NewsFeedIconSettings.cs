/*
 * Counts in a user setting how many times the news feed tooltip reminder has appeared, and allows
 * the reminder only while that count is below MaxAppearanceNumber.
 */
using SYDENOR.Common;
using SYDENOR.Common.Settings;

namespace BRITEVEX.Arena.Panels.Bottom.Icons
{
    public class NewsFeedIconSettings
    {
        public const float TooltipAutoHideInterval = 5000f;

        private const int MaxAppearanceNumber = 1;
        private const string NewsFeedReminderKey = "NewsFeed.ReminderAppearanceNumber";
        private readonly SettingProperty<int> _tooltipReminderSettingProperty;

        public NewsFeedIconSettings(IUserSettingsProvider userSettingsProvider)
        {
            _tooltipReminderSettingProperty = userSettingsProvider.GetProperty(NewsFeedReminderKey, 0);
        }
        
        private int AppearanceNumber => _tooltipReminderSettingProperty.Value;

        public bool CanShowTooltipReminder()
        {
            // With the default value of 0 this returns true; after one
            // IncreaseTooltipAppearanceCounter the value is 1, and from then on it returns false.
            return AppearanceNumber < MaxAppearanceNumber;
        }

        public void IncreaseTooltipAppearanceCounter()
        {
            _tooltipReminderSettingProperty.Value++;
        }
    }
}
