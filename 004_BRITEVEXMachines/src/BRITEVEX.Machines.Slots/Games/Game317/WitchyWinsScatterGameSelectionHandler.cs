/*
 * Turns the first touch on any of a set of buttons into a task result holding that button's
 * position in the list. The handler subscribes to every button when built. The first TouchUp
 * detaches it from all of them before completing the task, so later touches have no effect.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Evtero.Input;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;

namespace BRITEVEX.Machines.Slots.Games.Game317
{
    internal class WitchyWinsScatterGameSelectionHandler
    {
        private readonly TaskCompletionSource<int> _taskSource;
        private readonly IList<Button> _buttons;

        public WitchyWinsScatterGameSelectionHandler(IList<Button> buttons)
        {
            _buttons = buttons;
            foreach (var button in _buttons)
            {
                button.TouchUp += OnTouchUp;
            }

            _taskSource = new TaskCompletionSource<int>();
        }

        private void OnTouchUp(SceneObject initiator, Touch down, Touch up)
        {
            foreach (var button in _buttons)
            {
                button.TouchUp -= OnTouchUp;
            }

            // IndexOf gives -1 if the initiator is not one of the listed buttons.
            var value = _buttons.IndexOf(initiator as Button);
            // Keeps the task from being completed twice, which SetResult would reject.
            if (_taskSource != null && !_taskSource.Task.IsCompleted)
            {
                _taskSource.SetResult(value);
            }
        }

        public Task<int> Result
        {
            get
            {
                return _taskSource.Task;
            }
        }
    }
}
