/*
 * Exposes one per-user long setting that defaults to 0.
 */
using SYDENOR.Common;
using SYDENOR.Common.Settings;

namespace BRITEVEX.SlotoCards.Settings
{
    public class SlotoCardsGamerSettings
    {
        public readonly SettingProperty<long> SlotoCardsNewBadgeEndTime;

        public SlotoCardsGamerSettings(UserSettingsProvider provider)
        {
            // The key comes from nameof, so renaming the field changes the stored key.
            SlotoCardsNewBadgeEndTime = provider.GetProperty(nameof(SlotoCardsNewBadgeEndTime), 0L);
        }
    }
}
