/*
 * Pairs the base end-of-free-spins dependency holder with the machine's popup sharing settings so
 * they can be passed as one value; both fields are readonly and set only in the constructor.
 */
using BRITEVEX.Machines.Settings;

namespace BRITEVEX.Machines.Slots.Components.PopupsComponents
{
    public class EndFreespinsWithCoinsSharePopupComponentHolder
    {
        public readonly EndFreespinPopupComponentHolder BaseComponentHolder;
        public readonly MachinePopupSharingSettings MachinePopupSharingSettings;

        public EndFreespinsWithCoinsSharePopupComponentHolder(EndFreespinPopupComponentHolder baseComponentHolder,
            MachinePopupSharingSettings machinePopupSharingSettings)
        {
            BaseComponentHolder = baseComponentHolder;
            MachinePopupSharingSettings = machinePopupSharingSettings;
        }
    }
}
