using System;
using Evtero;
using Evtero.Ext;
using Evtero.Input;
using Evtero.Scene;
using BRITEVEX.Machines.Slots.Components.Autospins;
using BRITEVEX.Machines.UI.Panels.BottomPanelItems;

namespace BRITEVEX.Machines.Slots.Components.BottomPanelBlocks
{
    internal class CustomSpinStopPanel : ISpinButton, IStopButton, IAutoSpin
    {
        private readonly Evtero.SceneV2.Widgets.Button _spinBtn;

        public bool EnableAutospin;

        private enum SpinButtonState
        {
            Spin,
            Stop,
            AutospinStop
        }

        private SpinButtonState _spinButtonState;

        internal CustomSpinStopPanel(Evtero.SceneV2.Widgets.Button spinBtn)
        {
            _spinBtn = spinBtn;
            _spinBtn.TouchUp += OnSpinBtnTouch;
        }

        private void OnSpinBtnTouch(SceneObject sceneObject, Touch touch, Touch arg3)
        {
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

        public event Action Spin = () => { };
        public event Action Stop = () => { };
        public event Action<AutoSpinValue> AutoSpin = param0 => { };
        public event Action StopAutoSpin = () => { };
        public event Action InvokePanel = () => { };

        void ISpinButton.Enable()
        {
            _spinButtonState = SpinButtonState.Spin;
            _spinBtn.IsTouchable = true;
            _spinBtn.PostStateMachineEvent("up_1");
        }

        void ISpinButton.Disable()
        {
            _spinButtonState = SpinButtonState.Spin;
            _spinBtn.IsTouchable = false;
            _spinBtn.PostStateMachineEvent("dis_1");
        }

        void IStopButton.Enable()
        {
            _spinButtonState = SpinButtonState.Stop;
            _spinBtn.IsTouchable = true;
            _spinBtn.PostStateMachineEvent("up_2");
        }

        void IStopButton.Disable()
        {
            _spinButtonState = SpinButtonState.Stop;
            _spinBtn.IsTouchable = false;
            _spinBtn.PostStateMachineEvent("dis_2");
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

        void IAutoSpin.Enable()
        {
            _spinButtonState = SpinButtonState.AutospinStop;
            _spinBtn.IsTouchable = true;
            _spinBtn.PostStateMachineEvent("up_6");
        }

        void IAutoSpin.Disable()
        {
            _spinButtonState = SpinButtonState.AutospinStop;
            _spinBtn.IsTouchable = false;
            _spinBtn.PostStateMachineEvent("up_6");
        }

        void IAutoSpin.ReleaseSpinButton()
        {
        }
    }
}
