/*
 * Popup for free-spin notices with two modes, gift spins and spins left. Each mode posts its show
 * state, writes the count into every "freespin_text" object, and records which hide state to play.
 * Clicking start plays that hide state and closes the popup once its enter action is done. The
 * popup falls back to closing at once when no state machine or hide state exists.
 */
using System;
using System.Collections.Generic;
using Evtero;
using Evtero.Events;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.UI;

namespace BRITEVEX.Machines.Slots.Games.Game283
{
    [MachinesSceneResource("popups/start_freespins/scene.object")]
    public class DragonWaysAdditionalFreespinPopup : Popup<Unit>
    {
        private const string FreespinsGiftStateName = "freespins_gift";
        private const string FreespinsGiftHideStateName = "freespins_gift_hide";
        private const string FreespinsLeftStateName = "freespins_left";
        private const string FreespinsHideStateName = "freespins_left_hide";

        private readonly List<TextSceneObject> _freespinTexts;
        private readonly Button _startButton;

        /// <summary>
        /// Set by the With* methods; it decides which hide animation HidePopup plays.
        /// </summary>
        private string _currentHideStateName;

        public DragonWaysAdditionalFreespinPopup(SceneObject rootSceneObject) : base(rootSceneObject) 
        {
            _startButton = _sceneObject.BFSearch<Button>(FastString.Make("start"));
            _freespinTexts = _sceneObject.FindAllById<TextSceneObject>(FastString.Make("freespin_text"));

            // Without a start button, nothing on the popup calls HidePopup.
            if (_startButton != null) _startButton.Clicked += HidePopup;
        }

        public DragonWaysAdditionalFreespinPopup WithGiftFreespinCount(int count)
        {
            _currentHideStateName = FreespinsGiftHideStateName;
            return PrepareAdditionalPopup(FreespinsGiftStateName, count);
        } 

        public DragonWaysAdditionalFreespinPopup WithFreespinsLeftCount(int count)
        {
            _currentHideStateName = FreespinsHideStateName;
            return PrepareAdditionalPopup(FreespinsLeftStateName, count);
        }

        /// <summary>
        /// Returns this, so calls chain after CreateAndInitialize.
        /// </summary>
        private DragonWaysAdditionalFreespinPopup PrepareAdditionalPopup(string stateName, int count)
        {
            _sceneObject.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make(stateName)));

            foreach (var sceneObject in _freespinTexts)
            {
                // Every text object gets the same number, for example "7".
                sceneObject.Text = Convert.ToString(count);
            }
            return this;
        }

        private  void OnDone()
        {
            DoClose(Unit.Nothing);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (disposing)
            {
                // The popup's loaded content is released only on explicit disposal.
                ContentManager.UnLoad();
            }
        }

        private void HidePopup()
        {
            if (_sceneObject.StateMachine == null)
            {
                OnDone();
                return;
            }

            var state = _sceneObject.StateMachine.FindStateById<Evtero.States.State>(FastString.Make(_currentHideStateName));

            if (state == null)
            {
                OnDone();
                return;
            }

            // Done is subscribed before the event is posted, so the close is not missed when the
            // hide animation finishes.
            state.EnterAction.Done += OnDone;

            _sceneObject.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make(_currentHideStateName)));
        }
    }
}
