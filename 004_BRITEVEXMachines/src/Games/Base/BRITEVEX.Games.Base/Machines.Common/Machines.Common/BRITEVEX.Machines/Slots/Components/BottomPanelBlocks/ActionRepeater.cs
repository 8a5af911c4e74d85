/*
 * Runs an action on each tick of the given timer between Start and Stop. The cancel condition is
 * checked first on every tick, and when it is true the timer stops and the action is skipped for
 * that tick.
 */
using System;
using Evtero;

namespace BRITEVEX.Machines.Slots.Components.BottomPanelBlocks
{
    public class ActionRepeater
    {
        private readonly Action _action;
        private readonly Func<bool> _cancelCondition;
        private readonly GameTimer _timer;

        public ActionRepeater(GameTimer timer, Action action, Func<bool> cancelCondition)
        {
            _action = action;
            _cancelCondition = cancelCondition;
            _timer = timer;

            // The timer is stopped before subscribing, so no tick fires until Start is called.
            _timer.Stop();
            _timer.Elapsed += Execute;
        }

        public void Start()
        {
            _timer.Start();
        }

        public void Stop()
        {
            _timer.Stop();
        }

        private void Execute()
        {
            // The check runs before the action, so once the condition is true the action never
            // runs again until Start is called.
            if (_cancelCondition.Invoke())
            {
                _timer.Stop();
                return;
            }

            _action.Invoke();
        }
    }
}
