/*
 * Singleton event, with no data, that announces a change to the boosters.
 */
using Core.Controllers.Infra.Events;

namespace BRITEVEX.Shared.Boosters.Events
{
    public class BoostersChangedEvent : IEvent
    {
        private BoostersChangedEvent()
        {
        }

        public static readonly BoostersChangedEvent Instance = new BoostersChangedEvent();
    }
}
