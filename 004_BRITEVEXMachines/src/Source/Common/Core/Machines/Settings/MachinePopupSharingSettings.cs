/*
 * Per-user toggle for popup sharing in machines, on by default.
 */
using SYDENOR.Common;
using SYDENOR.Common.Settings;

namespace BRITEVEX.Machines.Settings
{
    public class MachinePopupSharingSettings
    {
        public readonly SettingProperty<bool> MachinePopupSharingEnabled;

        public MachinePopupSharingSettings(UserSettingsProvider provider)
        {
            // The stored key is the class name, while other settings classes here use the property
            // name.
            MachinePopupSharingEnabled = provider.GetProperty(nameof(MachinePopupSharingSettings), true);
        }
    }
}
