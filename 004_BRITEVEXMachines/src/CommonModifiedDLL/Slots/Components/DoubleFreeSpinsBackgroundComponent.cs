/*
 * Extends the free-spin background switch so that a root-scene object named background also
 * receives "fs" when entering free spins and "default" when returning to regular play. The base
 * switch runs first each time. _back is set only in OnInitialize, so that must run before either
 * switch.
 */
using Evtero.Scene;
using BRITEVEX.Machines.Slots.Components;
using Evtero.Ext;

namespace BRITEVEX.Machines.Slots.Components
{
    internal class DoubleFreeSpinsBackgroundComponent : FreeSpinsBackgroundComponent
    {
        private SceneObject _back;

        protected override void OnInitialize()
        {
            base.OnInitialize();
            _back = GameEnvironment.RootScene.FindById<SceneObject>((Evtero.FastString)"background");
        }

        public override void SetFreeSpinBg()
        {
            base.SetFreeSpinBg();
            _back.PostStateMachineEvent((Evtero.FastString)"fs");
        }

        protected override void SetRegularSpinBg()
        {
            base.SetRegularSpinBg();
            _back.PostStateMachineEvent((Evtero.FastString)"default");
        }
    }
}
