/*
 * Shows the start-of-freespins popup and writes the freespin count into every matching text field.
 * It closes when a start button is pressed, or, for additional freespins, when the show animation
 * ends. Start buttons are wired in the constructor and unwired on disposal. Pressing one posts the
 * hide event, waits for the hide state's enter action to finish, then stops the background sound
 * and closes with SharingPopupResult.Close. IsAdditional is the only method that posts the show
 * event, so it must be called for the popup to appear.
 */
using System.Collections.Generic;
using Evtero;
using Evtero.Actions;
using NewMinigameEngine.Helpers;
using BRITEVEX.Machines.UI.Events;
using BRITEVEX.Shared.Tournamania.Views;
using Evtero.Events;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using Evtero.States;
using SYDENOR.Common.Events;

namespace BRITEVEX.Machines.UI.Popups
{
    [MachinesSceneResource(sceneObjectPath: "popups/freespins/start/scene.object")]
    public class PartitionedStartFreespinsPopup : BgSoundPopup
    {
        private const string HideStateName = "default";
        private const string ShowStateName = "show";

        private readonly List<SceneObject> _freespinTexts;
        private readonly List<Button> _startButtons;

        public PartitionedStartFreespinsPopup(SceneObject rootSceneObject) : base(rootSceneObject)
        {
            // FindAllById collects every button and text with these ids, so a layout with several
            // copies has every copy wired or updated.
            _startButtons = _sceneObject.FindAllById<Button>(FastString.Make("btn_start"));
            _freespinTexts = _sceneObject.FindAllById<SceneObject>(FastString.Make("txt_freeSpins"));

            foreach (var button in _startButtons)
            {
                button.Clicked += HidePopup;
            }
        }

        public virtual PartitionedStartFreespinsPopup IsAdditional(bool isAdditional)
        {
            _sceneObject.StateMachine.PostEvent(new ParamEvent<FastString>(ShowStateName));

            // Additional freespins, or a missing button list, do not wait for a press. Instead the
            // popup closes by itself once the show state's enter action completes.
            if (isAdditional || _startButtons == null)
            {
                var showState = _sceneObject.StateMachine.FindStateById<State>(FastString.Make(ShowStateName));
                // If no show state is found, no handler is attached, and the popup then closes
                // only through a start button.
                if (showState != null)
                {
                    var stateDone = default(System.Action);
                    // The handler is declared as null first so the lambda can refer to itself. It
                    // unsubscribes before calling OnDone, so it runs only once.
                    stateDone = () =>
                    {
                        showState.EnterAction.Done -= stateDone;
                        OnDone();
                        return;
                    };

                    showState.EnterAction.Done += stateDone;
                }
            }

            return this;
        }

        public virtual PartitionedStartFreespinsPopup WithFreespinCount(int count)
        {
            foreach (var textField in _freespinTexts)
            {
                // Every txt_freeSpins field gets the same count, passed as an int.
                TextHelpers.ChangeText(textField, count);
            }

            return this;
        }

        protected void OnDone()
        {
            BgSoundOff();
            DoClose(SharingPopupResult.Close);
        }

        void HidePopup()
        {
            // Without a state machine or a default state there is nothing to wait for, so the
            // popup closes at once.
            var hideState = _sceneObject.StateMachine?.FindStateById<State>(FastString.Make(HideStateName));
            if (hideState == null)
            {
                OnDone();
                return;
            }

            var stateDone = default(System.Action);
            stateDone = () =>
            {
                hideState.EnterAction.Done -= stateDone;
                OnDone();
                return;
            };

            // The handler is attached before the hide event is posted, so the end of the hide
            // state's enter action is caught.
            hideState.EnterAction.Done += stateDone;

            _sceneObject.StateMachine.PostEvent(new ParamEvent<FastString>(HideStateName));
        }

        protected override void Dispose(bool disposing)
        {
            // Removes the handlers added in the constructor before the base disposal runs.
            foreach (var button in _startButtons)
            {
                button.Clicked -= HidePopup;
            }

            base.Dispose(disposing);
            if (disposing)
            {
                ContentManager.UnLoad();
            }

        }
    }
}
