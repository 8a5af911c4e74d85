/*
 * Shows a wand that follows touch input while the player has wands, and shows the system pointer
 * instead when the player has none. SetData and the view's Opened event both run UpdateWand.
 * UpdateWand compares the new state with the previous one to decide whether to show or hide the
 * wand and whether to listen to the gestures translator. Disposal turns the pointer back on and
 * drops the gesture subscription.
 */
using Evtero.Events;
using Evtero.Input;
using BRITEVEX.Presenters.Presenter;
using BRITEVEX.ShinyWand.Api.Model;

namespace BRITEVEX.ShinyWand.View.ApplyScreen.Wand
{
    public class ShinyWandViewPresenter : PresenterBase<IShinyWandView>
    {
        private readonly GesturesTranslator _touchTranslator;
        private bool                                 _needShow;
        /// <summary>
        /// Starts as the Empty model, which UpdateWand treats as meaning that no state has been
        /// received yet.
        /// </summary>
        private ShinyWandUserStateModel _state = ShinyWandAlbumsInfoModel.Empty;

        public ShinyWandViewPresenter(PresenterParameters parameters, GesturesTranslator touchTranslator) 
            : base(parameters)
        {
            _touchTranslator     = touchTranslator;
            View.Opened += OnOpened;
        }

        private void SubscribeOnMoves()
        {
            // Removing the handler first stops OnTranslated from being added twice when the wand
            // is shown again. Removing a handler that was never added does nothing.
            UnsubscribeFromMoves();
            _touchTranslator.Translated += OnTranslated;
        }

        private void UnsubscribeFromMoves()
        {
            _touchTranslator.Translated -= OnTranslated;
        }

        private void OnTranslated(Event e)
        {
            // The checks run in order and the first match wins. A release lifts the wand, a new
            // touch lowers it, and a move only repositions it.
            if (e is UpEvent)
            {
                View.UpWand();
                View.ChangeWandPosition((e as UpEvent).UpTouch.Location);
            }
            else if (e is TouchEvent)
            {
                View.DownWand();
                View.ChangeWandPosition((e as TouchEvent).Touch.Location);
            }
            else if (e is MoveEvent)
            {
                View.ChangeWandPosition((e as MoveEvent).MoveTouch.Location);
            }
            else if (e is AbstractPointerEvent)
            {
                View.ChangeWandPosition((e as AbstractPointerEvent).Touch.Location);
            }
        }

        public void SetData(ShinyWandUserStateModel state)
        {
            UpdateWand(state);
        }

        private void UpdateWand(ShinyWandUserStateModel state)
        {
            var prevState = _state;
            _state = state;

            // The first real state only records whether a wand should appear. Nothing is shown and
            // the pointer is left as it is until the next call, such as the one from Opened.
            if (ReferenceEquals(prevState, ShinyWandAlbumsInfoModel.Empty))
            {
                _needShow = _state.HasWands;
                return;
            }

            // Example: a first SetData with HasWands true sets _needShow. Opened then finds
            // _needShow and HasWands both true, so it shows the wand, subscribes to moves and
            // hides the pointer.
            if ((_needShow || !prevState.HasWands) && state.HasWands)
            {
                _needShow = false;
                View.ShowWand();

                SubscribeOnMoves();
            }
            else if (prevState.HasWands && !state.HasWands)
            {
                View.HideWand();
                UnsubscribeFromMoves();
            }
            // The system pointer is enabled exactly when there are no wands, so the wand and the
            // pointer are never shown together.
            ChangePointerVisibility(!state.HasWands);
        }

        private void ChangePointerVisibility(bool isVisible)
        {
            // This is a setting on the platform's touch panel, which is why OnViewDispose sets it
            // back to true.
            ViewContainer.Game.Platform.TouchPanel.IsPointerEnabled = isVisible;
        }

        private void OnOpened()
        {
            UpdateWand(_state);
        }

        protected override void OnViewDispose()
        {
            ChangePointerVisibility(true);
            UnsubscribeFromMoves();
            View.Opened -= OnOpened;

            base.OnViewDispose();
        }
    }
}
