/*
 * An event carrying the bottom icon controller that reports its feature as available, together
 * with the view node it provides.
 */
using Core.Controllers.Infra.Events;
using BRITEVEX.Arena.Panels.Bottom.Icons;
using Evtero.Scene.V3;

namespace BRITEVEX.Arena.Panels.Bottom.Events
{
    public class FeatureAvailableEvent : IEvent
    {
        public readonly BottomIconControllerBase Sender;

        public readonly AbstractNode View;

        public FeatureAvailableEvent(BottomIconControllerBase sender, AbstractNode view)
        {
            Sender = sender;
            View = view;
        }
    }
} 
