/*
 * Event carrying jackpot popup info and an optional wait action, packed together as the base event
 * data, with this type's name as the id.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.Features.Builders.ReelsJackpot
{
    using ReelsEngine.BaseGame;

    using BRITEVEX.SlotEventDispatcher;
    using BRITEVEX.SlotEventDispatcher.EventData;

    public class ReelsJackpotShowPopupEvent : SimpleEventWithId
    {
        public const string EventId = nameof(ReelsJackpotShowPopupEvent);

        public ReelsJackpotShowPopupEvent(ReelsJackpotShowPopupEventInfo info, WaitAction waitAction = null)
            : base(EventId, new WaitActionAndData(info, waitAction))
        {
        }

        /// <summary>
        /// Unpacks the info from the base data, which is expected to be the WaitActionAndData built
        /// in the constructor.
        /// </summary>
        public ReelsJackpotShowPopupEventInfo Info
        {
            get { return (ReelsJackpotShowPopupEventInfo)((WaitActionAndData)Data).Data; }
        }
    }
}
