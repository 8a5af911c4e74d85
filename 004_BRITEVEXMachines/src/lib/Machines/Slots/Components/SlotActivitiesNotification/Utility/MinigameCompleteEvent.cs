/*
 * An event carrying a mini-game id; its type is registered in the notification component's
 * minigame-ended comparer.
 */
using Core.Controllers.Infra.Events;

namespace BRITEVEX.Machines.Slots.Components.SlotActivitiesNotification.Utility
{
    public class MinigameCompleteEvent : IEvent
    {
        public readonly int MinigameId;
        
        public MinigameCompleteEvent(int minigameId)
        {
            MinigameId = minigameId;
        }
    }
}
