/*
 * Extends the free-spins background switch so that a scene object named frame_slot follows it.
 * After the base change runs, the frame gets the fs state event for free spins and the default
 * event for regular spins. The frame is looked up once, at initialization.
 */
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game316
{
    internal class PrinceEclipseFreeSpinsBackgroundComponent : FreeSpinsBackgroundComponent
    {
        private SceneObject _frame;
        
        protected override void OnInitialize()
        {
            base.OnInitialize();
            _frame = GameEnvironment.RootScene.BFSearch<SceneObject>("frame_slot");
        }

        public override void SetFreeSpinBg()
        {
            base.SetFreeSpinBg();
            _frame.PostStateMachineEvent("fs");
        }

        protected override void SetRegularSpinBg()
        {
            base.SetRegularSpinBg();
            _frame.PostStateMachineEvent("default");
        }
    }
}
