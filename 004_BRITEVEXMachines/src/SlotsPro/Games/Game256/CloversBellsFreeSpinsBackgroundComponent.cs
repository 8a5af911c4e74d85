/*
 * Extends the free-spin background switch with a "fs_frame" scene object. The frame is shown when
 * free spins begin and set back to "default" when they end. In both cases this happens after the
 * base backgrounds have been switched.
 */
using ReelsEngine.BaseGame.ReelNetAPI.Result;
using BRITEVEX.Machines.Networking.API;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Shared.Common.Model;
using Evtero;
using Evtero.Events;
using Evtero.Scene;
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.Games.Game256
{
    internal class CloversBellsFreeSpinsBackgroundComponent : FreeSpinsBackgroundComponent
    {
        private SceneObject _freeSpinsFrame;

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // Base initialization runs first so that the slot and reel background lookups still
            // happen.
            _freeSpinsFrame = GameEnvironment.RootScene.BFSearch<SceneObject>((FastString)"fs_frame");
        }

        public override void SetFreeSpinBg()
        {
            base.SetFreeSpinBg();
            // Unlike the backgrounds, the frame is not null-checked, so "fs_frame" has to exist in
            // the scene.
            _freeSpinsFrame.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("show")));
        }

        protected override void SetRegularSpinBg()
        {
            base.SetRegularSpinBg();
            _freeSpinsFrame.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("default")));
        }
    }
}
