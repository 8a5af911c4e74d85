/*
 * Shows the start-of-free-spins popup and closes it when its animation states finish. WithParams
 * posts either the default or the additional state. For additional spins, or when there is no
 * start button, the popup closes itself once that state is entered. Otherwise the start button
 * plays the hide state and closes after it. A state can be entered before the popup is shown, so
 * _opened and _doneBeforeOpened hold such a close back until OnShow.
 */
using System;
using System.Collections.Generic;
using Evtero;
using Evtero.Content;
using Evtero.Events;
using Evtero.Ext.Utils;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;

namespace BRITEVEX.Machines.UI.Popups.V3
{
    // scene path chosen: no file of the sources gives it
    [MachinesSceneResource("slot/popups/start_freespins/scene.object")]
    public class StartFreeSpinPopup : PopupV3<Unit>
    {
        private const string HideStateName = "hide";
        protected const string DefaultStateName = "freespins";
        protected const string AdditionalStateName = "freespins_add";

        private readonly ControlNode _root;
        private readonly List<AbstractNode> _freespinTexts;
        private readonly ButtonNode _startButton;
        private bool _opened;
        /// <summary>
        /// Records a close that was requested before OnShow; OnShow consumes it and closes right
        /// after showing.
        /// </summary>
        private bool _doneBeforeOpened;

        public StartFreeSpinPopup(ContainerNode node, IHierarchicContentManager contentManager)
            : base(node, contentManager)
        {
            _root = _sceneObject as ControlNode;
            _startButton = _sceneObject.BfSearch<ButtonNode>("start");
            _freespinTexts = _sceneObject.FindAllById<AbstractNode>("freespin_text");
            if (_startButton != null)
            {
                _startButton.Clicked += HidePopup;
            }
        }

        public virtual StartFreeSpinPopup WithParams(bool isAdditional)
        {
            string state = isAdditional ? AdditionalStateName : DefaultStateName;
            // Auto-close is armed for additional spins, and also whenever there is no start button
            // to close the popup.
            if (isAdditional || _startButton == null)
            {
                var stateObj = FindState(state);
                if (stateObj != null)
                {
                    Action entered = null;
                    // This one-shot handler unsubscribes itself first, then either closes now if
                    // the popup is shown or marks the close for OnShow. It is attached before
                    // SendState, so a state entered synchronously by that event is not missed.
                    entered = () =>
                    {
                        stateObj.Entered -= entered;
                        if (_opened)
                            OnDone();
                        else
                            _doneBeforeOpened = true;
                    };
                    stateObj.Entered += entered;
                }
                else
                {
                    // With no matching state, or no state machine, nothing would signal the end,
                    // so the popup closes as soon as it is shown.
                    _doneBeforeOpened = true;
                }
            }

            SendState(state);
            return this;
        }

        public StartFreeSpinPopup WithFreespinCount(int count)
        {
            _freespinTexts.ChangeText(Convert.ToString(count));
            return this;
        }

        public override void OnShow()
        {
            base.OnShow();
            // _opened is set before the deferred check, so an Entered handler that fires later
            // closes directly.
            _opened = true;
            if (_doneBeforeOpened)
            {
                _doneBeforeOpened = false;
                OnDone();
            }
        }

        protected void OnDone()
        {
            DoClose(Unit.Nothing);
        }

        protected virtual void HidePopup()
        {
            // Without a hide state the click closes at once. Otherwise the popup closes after the
            // hide state is entered, using the same self-removing handler pattern.
            var state = FindState(HideStateName);
            if (state == null)
            {
                OnDone();
                return;
            }

            Action entered = null;
            entered = () =>
            {
                state.Entered -= entered;
                OnDone();
            };
            state.Entered += entered;
            SendState(HideStateName);
        }

        private Evtero.Fsm.AbstractState FindState(string id)
        {
            return _root != null && _root.StateMachine != null ? _root.StateMachine.FindStateById(id) : null;
        }

        private void SendState(string id)
        {
            if (_root != null && _root.StateMachine != null)
            {
                _root.StateMachine.SendEvent(new ParamEvent<string>(id));
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (_startButton != null)
            {
                _startButton.Clicked -= HidePopup;
            }

            base.Dispose(disposing);

            if (disposing)
            {
                ContentManager.UnloadHierarchy();
            }
        }
    }
}
