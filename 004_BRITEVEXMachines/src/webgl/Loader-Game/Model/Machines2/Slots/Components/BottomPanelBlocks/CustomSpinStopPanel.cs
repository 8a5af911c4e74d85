/*
 * Turns one bottom-panel button into a spin, stop or autospin-stop control. It wraps either a
 * SceneV2 Button or a V3 ButtonNode, and either one routes its click to Click. Each Enable or
 * Disable call from the spin, stop and autospin interfaces sets the mode that the next click
 * fires. The same call also updates the button's touchability and posts a state-machine event to
 * it. Because of this, whichever of these calls ran last decides whether a click raises Spin, Stop
 * or StopAutoSpin.
 */
using System;
using Evtero;
using Evtero.Ext;
using Evtero.Input;
using Evtero.Scene;
using BRITEVEX.Machines.Slots.Components.Autospins;
using BRITEVEX.Machines.UI.Panels.BottomPanelItems;

namespace BRITEVEX.Machines.Slots.Components.BottomPanelBlocks
{
    internal class CustomSpinStopPanel : ISpinButton, IStopButton, IAutoSpin, BRITEVEX.Machines.UI.Panels.ISpinStopClickProvider
    {
        private readonly Evtero.SceneV2.Widgets.Button _spinBtn;
        private readonly Evtero.Scene.V3.Widgets.ButtonNode _spinBtnNode;

        public bool EnableAutospin;

        private enum SpinButtonState
        {
            Spin,
            Stop,
            AutospinStop
        }

        /// <summary>
        /// Starts at the enum default, Spin, so a click before any Enable or Disable call raises
        /// Spin.
        /// </summary>
        private SpinButtonState _spinButtonState;

        /// <summary>
        /// Only the V2 button field is set here, and the node field stays null, which sends
        /// SetButton down its V2 branch.
        /// </summary>
        internal CustomSpinStopPanel(Evtero.SceneV2.Widgets.Button spinBtn)
        {
            _spinBtn = spinBtn;
            _spinBtn.TouchUp += OnSpinBtnTouch;
        }

        /// <summary>
        /// Only the node field is set here, and SetButton checks this field first.
        /// </summary>
        internal CustomSpinStopPanel(Evtero.Scene.V3.Widgets.ButtonNode spinBtn)
        {
            _spinBtnNode = spinBtn;
            _spinBtnNode.Clicked += Click;
        }

        /// <summary>
        /// Ignores both touch arguments and handles the release the same way as a V3 click.
        /// </summary>
        private void OnSpinBtnTouch(SceneObject sceneObject, Touch touch, Touch arg3)
        {
            Click();
        }

        public void Click()
        {
            // Raises exactly one event, chosen by the mode that the most recent Enable or Disable
            // call set.
            switch (_spinButtonState)
            {
                case SpinButtonState.Spin:
                    Spin();
                    break;
                case SpinButtonState.Stop:
                    Stop();
                    break;
                case SpinButtonState.AutospinStop:
                    StopAutoSpin();
                    break;
            }
        }

        /// <summary>
        /// Each event starts with an empty handler, so Click can invoke it without a null check
        /// even when nothing has subscribed.
        /// </summary>
        public event Action Spin = () => { };
        public event Action Stop = () => { };
        public event Action<AutoSpinValue> AutoSpin = param0 => { };
        public event Action StopAutoSpin = () => { };
        public event Action InvokePanel = () => { };

        void ISpinButton.Enable()
        {
            _spinButtonState = SpinButtonState.Spin;
            SetButton(true, "up_1");
        }

        /// <summary>
        /// Disable still switches the mode to Spin, so the button keeps its spin look while it
        /// can't be touched.
        /// </summary>
        void ISpinButton.Disable()
        {
            _spinButtonState = SpinButtonState.Spin;
            SetButton(false, "dis_1");
        }

        void IStopButton.Enable()
        {
            _spinButtonState = SpinButtonState.Stop;
            SetButton(true, "up_2");
        }

        void IStopButton.Disable()
        {
            _spinButtonState = SpinButtonState.Stop;
            SetButton(false, "dis_2");
        }

        void IAutoSpin.Init(AutoSpinValue[] values)
        {
        }

        void IAutoSpin.Pause()
        {
        }

        void IAutoSpin.Resume()
        {
        }

        void IAutoSpin.SetSpinCount(int value)
        {
        }

        void IAutoSpin.Show()
        {
        }

        /// <summary>
        /// Enable and Disable both post "up_6", so for autospin only touchability changes between
        /// them.
        /// </summary>
        void IAutoSpin.Enable()
        {
            _spinButtonState = SpinButtonState.AutospinStop;
            SetButton(true, "up_6");
        }

        void IAutoSpin.Disable()
        {
            _spinButtonState = SpinButtonState.AutospinStop;
            SetButton(false, "up_6");
        }

        /// <summary>
        /// Sets touchability and posts the event on the node if one was given, and otherwise on the
        /// V2 button.
        /// </summary>
        private void SetButton(bool touchable, string stateEvent)
        {
            if (_spinBtnNode != null)
            {
                _spinBtnNode.Disabled = !touchable;
                _spinBtnNode.PostStateMachineEvent(stateEvent);
                return;
            }
            _spinBtn.IsTouchable = touchable;
            _spinBtn.PostStateMachineEvent(stateEvent);
        }

        void IAutoSpin.ReleaseSpinButton()
        {
        }
    }
}
