/*
 * Groups the close-machine-popup event identifier, taken from CommonConstants, under
 * CashSlotState.Events.
 */
using BRITEVEX.Machines.Slots.Games.Common;

namespace BRITEVEX.Machines.SlotConsts
{
    public static class CashSlotState
    {
        public static class Events
        {
            public const string CLOSE_MACHINE_POPUP_EVENT = CommonConstants.CloseMachinePopupEventId;
        }
    }
}
