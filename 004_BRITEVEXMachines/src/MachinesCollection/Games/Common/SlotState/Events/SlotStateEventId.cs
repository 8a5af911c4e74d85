namespace BRITEVEX.Machines.Slots.Games.Common.SlotState.Events
{
    // The ids of the slot state events the machines' components dispatch and handle (SlotStateBaseEvent.Id).
    public static class SlotStateEventId
    {
        // a mini game's core ended; its data is the mini game's total win (DoubleEventData), as MiniGameComponent dispatches it
        public const string MiniGameCoreEnded = CommonConstants.MiniGameCoreEndedEventId;
    }
}
