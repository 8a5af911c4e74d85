/*
 * Waits until a button is clicked, subscribing to Clicked at Begin and detaching on the click or
 * on End. A null button counts as already clicked, so the action completes at once.
 */
using Evtero.Scene.V3.Widgets;

namespace BRITEVEX.AnimationActions
{
    public class WaitForButtonClickedAction : AbstractIntervalAction
    {
        private readonly ButtonNode _button;
        private bool _clicked;
        private bool _subscribed;

        public WaitForButtonClickedAction(ButtonNode button)
        {
            _button = button;
            Duration = -1;
        }

        public override void Begin()
        {
            base.Begin();
            _clicked = _button == null;
            if (!_clicked)
            {
                _button.Clicked += OnClicked;
                // _subscribed keeps Unsubscribe from detaching twice, so an End after a click, or
                // with a null button, does nothing.
                _subscribed = true;
            }
        }

        public override void End()
        {
            Unsubscribe();
            base.End();
        }

        protected override void Update(float elapsedtime, float lastupdatetime)
        {
        }

        protected override bool Finished()
        {
            return _clicked;
        }

        private void OnClicked()
        {
            _clicked = true;
            Unsubscribe();
        }

        private void Unsubscribe()
        {
            if (_subscribed)
            {
                _button.Clicked -= OnClicked;
                _subscribed = false;
            }
        }
    }
}
