/*
 * A popup announcing free spins, loaded from the scene resource named in its attribute. Callers
 * chain WithParams to post the default or additional state and WithFreespinCount to fill every
 * freespin_text field. For additional spins, or when the scene has no start button, the popup
 * closes when the posted state's entry action finishes. Otherwise pressing start plays the hide
 * state, if there is one, and closes the popup when it finishes.
 */
using System;
using System.Collections.Generic;
using SYDENOR.Common.UI;
using Evtero;
using Evtero.Events;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using Evtero.States;

namespace BRITEVEX.Machines.UI.Popups
{
    [MachinesSceneResource("popups/start_freespins/scene.object")]
    public class StartFreeSpinPopup : Popup<Unit>
    {
        #region Consts

        private const string HideStateName = "hide";
        protected const string DefaultStateName = "freespins";
        protected const string AdditionalStateName = "freespins_add";

        #endregion

        private readonly List<TextSceneObject> _freespinTexts;
        private readonly Button _startButton;

        public StartFreeSpinPopup(SceneObject rootSceneObject)
            : base(rootSceneObject)
        {
            // Breadth-first search for the start button; a scene without one relies on the
            // state-based close set up in WithParams.
            _startButton = _sceneObject.BFSearch<Button>("start");
            _freespinTexts = _sceneObject.FindAllById<TextSceneObject>("freespin_text");
            if (_startButton != null)
            {
                _startButton.Clicked += HidePopup;
            }
        }

        public virtual StartFreeSpinPopup WithParams(bool isAdditional)
        {
            string state = isAdditional ? AdditionalStateName : DefaultStateName;
            _sceneObject.StateMachine.PostEvent(new ParamEvent<FastString>(state));
            // With a start button and the default state, closing is left to the button.
            if (isAdditional || _startButton == null)
            {
                State stateObj = _sceneObject.StateMachine.FindStateById<State>(state);
                if (stateObj != null)
                    stateObj.EnterAction.Done += OnDone;
            }
            return this;
        }

        public StartFreeSpinPopup WithFreespinCount(int count)
        {
            foreach (var freespinText in _freespinTexts)
            {
                // Every matching text field shows the same count.
                freespinText.Text = Convert.ToString(count);
            }
            return this;
        }

        protected void OnDone()
        {
            DoClose(Unit.Nothing);
        }

        protected virtual void HidePopup()
        {
            // Closes at once when there is no state machine or no hide state, so the popup never
            // waits on an animation it cannot play.
            if (_sceneObject.StateMachine == null)
            {
                OnDone();
                return;
            }
            State state = _sceneObject.StateMachine.FindStateById<State>(HideStateName);
            if (state == null)
            {
                OnDone();
                return;
            }
            state.EnterAction.Done += OnDone;
            _sceneObject.StateMachine.PostEvent(new ParamEvent<FastString>(HideStateName));
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                // Unloads this popup's content after the base disposal.
                ContentManager.UnLoad();
            }
        }
    }
}
