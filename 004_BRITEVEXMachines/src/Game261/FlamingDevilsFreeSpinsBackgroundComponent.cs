/*
 * Extends the free-spin background switch to the reel line object named line. It posts the fs
 * state when free spins begin and default when regular spins resume, each time after the base
 * background change. If no such object exists, only the base behaviour runs.
 */
namespace BRITEVEX.Machines.Slots.Games.Game261
{
    using Evtero;
    using Evtero.Events;
    using Evtero.Scene;
    using BRITEVEX.Machines.Slots.Components;

    internal class FlamingDevilsFreeSpinsBackgroundComponent : FreeSpinsBackgroundComponent
    {
        private SceneObject _reelLine;

        protected override void OnInitialize()
        {
            base.OnInitialize();

            _reelLine = GameEnvironment.RootScene.BFSearch<SceneObject>(FastString.Make("line"));
        }

        public override void SetFreeSpinBg()
        {
            base.SetFreeSpinBg();
            if (_reelLine != null)
            {
                _reelLine.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("fs")));
            }
        }

        protected override void SetRegularSpinBg()
        {
            base.SetRegularSpinBg();
            if (_reelLine != null)
            {
                _reelLine.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("default")));
            }
        }
    }
}
