namespace BRITEVEX.Machines.Slots.Games.Common.Features.Builders.ReelsJackpot
{
    using ReelsEngine.BaseGame;

    using BRITEVEX.SlotEventDispatcher;
    using BRITEVEX.SlotEventDispatcher.EventData;

    /// <summary>
    /// The reels jackpot's show-popup event: a SimpleEventWithId whose id is the class name (what ShowPopupComponent
    /// registers the jackpot popup under), carrying the jackpot's info and the action that waits for the popup.
    /// </summary>
    public class ReelsJackpotShowPopupEvent : SimpleEventWithId
    {
        public const string EventId = nameof(ReelsJackpotShowPopupEvent);

        public ReelsJackpotShowPopupEvent(ReelsJackpotShowPopupEventInfo info, WaitAction waitAction = null)
            : base(EventId, new WaitActionAndData(info, waitAction))
        {
        }

        public ReelsJackpotShowPopupEventInfo Info
        {
            get { return (ReelsJackpotShowPopupEventInfo)((WaitActionAndData)Data).Data; }
        }
    }
}
