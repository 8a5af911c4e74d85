using BRITEVEX.Machines.Slots.Games.Common;

namespace BRITEVEX.Machines.SlotConsts
{
    /// <summary>
    /// The cash slot's state names: the events its components listen to among the slot's events.
    /// </summary>
    public static class CashSlotState
    {
        public static class Events
        {
            /// <summary>
            /// A machine popup closed (ShowPopupComponent dispatches it with the id of the popup's event as its data).
            /// </summary>
            public const string CLOSE_MACHINE_POPUP_EVENT = CommonConstants.CloseMachinePopupEventId;
        }
    }
}
