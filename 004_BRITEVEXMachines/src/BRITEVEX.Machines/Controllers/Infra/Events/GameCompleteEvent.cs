/*
 * Completion event with no payload; the private constructor leaves Default as the only instance.
 */
using Core.Controllers.Infra.Events;

namespace BRITEVEX.Machines.Controllers.Events
{
    public class GameCompleteEvent : IEvent
    {
        public static readonly IEvent Default = new GameCompleteEvent();

        private GameCompleteEvent()
        {
        }
    }
}
