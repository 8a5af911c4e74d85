/*
 * Blocks events on one scene object once. Enabling adds the filter to the scene's EventFilters;
 * the first event it sees removes it again.
 */
using Evtero;
using Evtero.Events;
using Evtero.Scene;

namespace BRITEVEX.Machines.Slots.Components.CustomCheat
{
    internal class CustomCheatEventFilter : IEventFilter
    {
        private readonly SceneObject _scene;
        public CustomCheatEventFilter(SceneObject scene)
        {
            _scene = scene;
        }

        public bool FilterEvent(IEventListener listener, Event e)
        {
            // Removal happens inside the filter call, so only the first event after enabling
            // returns true here and later events no longer reach this filter.
            _scene.EventFilters.Remove(this);
            return true;
        }

        public bool Enable
        {
            set
            {
                if(value) _scene.EventFilters.Add(this);
                else _scene.EventFilters.Remove(this);
            }
        }
    }
}
