/*
 * Extends the free-spins background switch to a second scene object named "additional_slot_bg".
 * After the base switch, it posts an "fs" event to that object's state machine for free spins and
 * a "default" event for regular spins. If no such object is stored, both setters run only the base
 * behaviour.
 */
using Evtero;
using Evtero.Events;
using Evtero.Scene;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game339
{
    // ReSharper disable once ClassNeverInstantiated.Global
    internal class RiverBoatFreeSpinsBackgroundComponent : FreeSpinsBackgroundComponent
    {
        private SceneObject _slotAdditionalBgObject;

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // The lookup runs after base initialization. Its result is kept for every later
            // background switch.
            _slotAdditionalBgObject = GameEnvironment.RootScene.BFSearch<SceneObject>(FastString.Make("additional_slot_bg"));
        }

        public override void SetFreeSpinBg()
        {
            base.SetFreeSpinBg();
            if (_slotAdditionalBgObject != null)
            {
                _slotAdditionalBgObject.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("fs")));
            }
        }

        protected override void SetRegularSpinBg()
        {
            base.SetRegularSpinBg();
            if (_slotAdditionalBgObject != null)
            {
                _slotAdditionalBgObject.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("default")));
            }
        }
    }
}
