/*
 * Makes a group of ToggleActions mutually exclusive: when any one toggles, the others are switched
 * off. ToggleOff switches off the first action found on.
 */
namespace SYDENOR.Common.Utils
{
    public class ToggleChain
    {
        private readonly ToggleAction[] _actions;
        /// <summary>
        /// Guards against re-entry: switching the others off raises their Toggled events, which
        /// would otherwise call back into OnToggled.
        /// </summary>
        private bool _handling;

        public ToggleChain(params ToggleAction[] actions)
        {
            _actions = actions;

            foreach (var action in actions)
            {
                action.Toggled += OnToggled;
            }
        }

        public bool ToggleOff()
        {
            foreach (var action in _actions)
            {
                if (action.ToggleOff())
                {
                    // Stops after the first action that was on, so at most one action is switched
                    // off per call.
                    return true;
                }
            }

            return false;
        }

        private void OnToggled(ToggleAction toggleAction)
        {
            if(_handling)
            {
                return;
            }

            _handling = true;
            foreach (var action in _actions)
            {
                // Runs whether the trigger turned on or off; ToggleOff on an action that is
                // already off does nothing.
                if (!ReferenceEquals(action, toggleAction))
                    action.ToggleOff();
            }

            _handling = false;
        }
    }
}
