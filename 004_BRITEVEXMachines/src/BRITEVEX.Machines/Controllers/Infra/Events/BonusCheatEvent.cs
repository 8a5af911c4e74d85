/*
 * Event with no payload; its private constructor makes the shared Default instance the only one.
 */
using Core.Controllers.Infra.Events;

namespace BRITEVEX.Machines.Controllers.Events
{
    public class BonusCheatEvent : IEvent
    {
        public static readonly BonusCheatEvent Default = new BonusCheatEvent();

        private BonusCheatEvent()
        {
        }
    }
}
