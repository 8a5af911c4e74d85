/*
 * Event carrying a free-spin amount and a popup flag; the one-argument constructor leaves
 * WithPopup at its default of false.
 */
using Core.Controllers.Infra.Events;

namespace BRITEVEX.Shared.Navigation.Events
{
    public class CollectFreeSpinsEvent : IEvent
    {
        public readonly int FreeSpinsAmount;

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
