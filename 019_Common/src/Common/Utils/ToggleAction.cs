/*
 * A two-state switch that runs one action on turning on and another on turning off, then raises
 * Toggled each time.
 */
using System;

namespace SYDENOR.Common.Utils
{
    public class ToggleAction
    {
        /// <summary>
        /// Starts with an empty handler so Toggled can be invoked without a null check.
        /// </summary>
        public event Action<ToggleAction> Toggled = _ => { };
        private readonly Action _on;
        private readonly Action _off;
        private bool _state;

        public bool IsOn { get { return _state; } }

        public ToggleAction(Action on, Action off)
        {
            _on = on;
            _off = off;
        }

        public void Toggle()
        {
            // The state flips before the action runs, so IsOn already reports the new state inside
            // _on or _off.
            _state = !_state;
            if (_state)
            {
                _on();
            }
            else
            {
                _off();
            }

            Toggled(this);
        }

        /// <summary>
        /// Returns true only if the switch was on and has now been turned off.
        /// </summary>
        public bool ToggleOff()
        {
            if (_state)
            {
                Toggle();
                return true;
            }
            return false;
        }
    }
}
