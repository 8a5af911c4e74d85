/*
 * An event carrying the bottom icon controller that reports its feature as unavailable.
 */
using Core.Controllers.Infra.Events;
using BRITEVEX.Arena.Panels.Bottom.Icons;

namespace BRITEVEX.Arena.Panels.Bottom.Events
{
    public class FeatureNotAvailableEvent : IEvent
    {
        public readonly BottomIconControllerBase Sender;

        public FeatureNotAvailableEvent(BottomIconControllerBase sender)
        {
            Sender = sender;
        }
    }
} 
