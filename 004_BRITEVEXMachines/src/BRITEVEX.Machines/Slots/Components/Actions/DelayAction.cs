/*
 * Adds a pure wait to action sequences: Build returns an empty action with the stored duration, so
 * it only takes up time.
 */
using Evtero;
using Evtero.Actions;

namespace BRITEVEX.Machines.Slots.Components.Actions
{
    public class DelayAction : BaseAction
    {
        private readonly float _duration;

        public DelayAction(float duration)
        {
            _duration = duration;
        }

        protected override AbstractIntervalAction Build()
        {
            return new EmptyAction().WithDuration(_duration);
        }
    }
}
