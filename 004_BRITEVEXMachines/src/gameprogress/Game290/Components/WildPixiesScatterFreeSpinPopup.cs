/*
 * Shows the start-free-spins popup with four pixie buttons and returns the index of the one
 * picked. A click posts "dis" to the other buttons, makes all four untouchable, posts "hide" to
 * the popup and records the index. When the enter action of the popup's "finish" state is done,
 * OnDone closes the popup with that index.
 */
using Evtero;
using Evtero.Events;
using Evtero.SceneV2.Widgets;
using Evtero.States;
using BRITEVEX.Machines.UI;
using SYDENOR.Common.UI;
using Evtero.Scene;

namespace BRITEVEX.Machines.Slots.Games.Game290
{
    [MachinesSceneResource("popups/start_freespins/scene.object")]
    internal class WildPixiesScatterFreeSpinPopup : Popup<int>
    {
        private int _resultId;
        /// <summary>
        /// Array order fixes the result: green 0, red 1, orange 2, blue 3.
        /// </summary>
        private readonly Button[] _buttons;
 
        public WildPixiesScatterFreeSpinPopup(SceneObject rootSceneObject) : base(rootSceneObject)
        {
            _buttons = new[]
            {
                _sceneObject.BFSearch<Button>(FastString.Make("green_pixie")),
                _sceneObject.BFSearch<Button>(FastString.Make("red_pixie")),
                _sceneObject.BFSearch<Button>(FastString.Make("orange_pixie")),
                _sceneObject.BFSearch<Button>(FastString.Make("blue_pixie"))
            };
            for (var i = 0; i < _buttons.Length; i++)
            {
                // Copied each iteration so each handler captures its own index rather than the
                // shared loop variable.
                var index = i;
                _buttons[i].Clicked += () => OnClicked(index);
            }

            var state = _sceneObject.StateMachine.FindStateById<State>(FastString.Make("finish"));
            state.EnterAction.Done += OnDone;
        }
        
        private void OnClicked(int index)
        {
            const string notSelect = "dis";
            const string showHide = "hide";
            for (var i = 0; i < _buttons.Length; i++)
            {
                if (i != index) { _buttons[i].StateMachine.PostEvent(new ParamEvent<FastString>(notSelect)); }
                // Every button, the picked one included, stops taking touches, so a later click
                // cannot overwrite _resultId.
                _buttons[i].IsTouchable = false;
            }
            _sceneObject.StateMachine.PostEvent(new ParamEvent<FastString>(showHide));
            _resultId = index;
        }

        private void OnDone() { DoClose(_resultId); }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // Content is unloaded only on explicit disposal.
            if (disposing) { ContentManager.UnLoad(); }
        }
    }
}
