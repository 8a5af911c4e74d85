/*
 * Per-user settings for machines: the time the club bet tooltip was last shown and how many times
 * machines have been launched.
 */
using System;
using SYDENOR.Common;
using SYDENOR.Common.Settings;

namespace BRITEVEX.Machines.Settings
{
    public class MachineGamerSettings
    {
        public readonly SettingProperty<long> SlotoClubBetTooltipShowedDate;
        public readonly SettingProperty<int> MachinesLaunchCount;

        public MachineGamerSettings(UserSettingsProvider provider)
        {
            // The default is one day before now in UTC ticks, worked out when the object is built,
            // so an unset value reads as shown a day ago.
            SlotoClubBetTooltipShowedDate = provider.GetProperty(nameof(SlotoClubBetTooltipShowedDate), DateTime.UtcNow.AddDays(-1).Ticks);
            MachinesLaunchCount = provider.GetProperty(nameof(MachinesLaunchCount), 0);
        }
    }
}
