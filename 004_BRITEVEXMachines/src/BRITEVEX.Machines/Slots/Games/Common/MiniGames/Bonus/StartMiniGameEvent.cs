/*
 * Event that carries the id of a mini-game to start; the id is set once in the constructor.
 */
using Core.Controllers.Infra.Events;

namespace BRITEVEX.Machines.Slots.Games.Common.MiniGame.Bonus
{
    public class StartMiniGameEvent : IEvent
    {
        public readonly int MinigameId;

        public StartMiniGameEvent(int minigameId)
        {
            MinigameId = minigameId;
        }
    }
}
