using Core.Controllers.Infra.Events;

namespace BRITEVEX.Shared.Navigation.Events
{
    public class CollectFreeSpinsEvent : IEvent
    {
        public readonly int FreeSpinsAmount;

        public CollectFreeSpinsEvent(int freeSpinsAmount)
        {
            FreeSpinsAmount = freeSpinsAmount;
        }
    }
}
