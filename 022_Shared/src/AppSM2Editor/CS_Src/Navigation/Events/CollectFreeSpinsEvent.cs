using Core.Controllers.Infra.Events;

namespace BRITEVEX.Shared.Navigation.Events
{
    public class CollectFreeSpinsEvent : IEvent
    {
        public readonly int FreeSpinsAmount;

        // Whether the free spins are shown in a popup when they run (the arena runs them without one).
        public readonly bool WithPopup;

        public CollectFreeSpinsEvent(int freeSpinsAmount)
        {
            FreeSpinsAmount = freeSpinsAmount;
        }

        public CollectFreeSpinsEvent(int freeSpinsAmount, bool withPopup)
            : this(freeSpinsAmount)
        {
            WithPopup = withPopup;
        }
    }
}
