/*
 * Shows and hides the free-spins frame. The scene object named fs_frame is looked up once at
 * initialization. While the component runs, the start of general free spins posts "show" to the
 * frame's state machine and the stop posts "default".
 */
using Evtero;
using Evtero.Events;
using Evtero.Scene;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game311
{
    internal class GorillaGemsFreeSpinsFrameComponent : SlotComponentBase
    {
        private SceneObject _fsFrameObject;

        protected override void OnInitialize()
        {
            // Looked up once here; both handlers below reuse it.
            _fsFrameObject = GameEnvironment.RootScene.BFSearch<SceneObject>("fs_frame");
        }

        protected override void OnStart()
        {
            // Handlers are added in OnStart and removed in OnStop, so stopping and starting again
            // does not leave a second subscription.
            GameEnvironment.SlotState.StartGeneralFreeSpins += OnStartFreeSpins;
            GameEnvironment.SlotState.StopGeneralFreeSpins += OnStopFreeSpins;
        }

        protected override void OnStop()
        {
            GameEnvironment.SlotState.StartGeneralFreeSpins -= OnStartFreeSpins;
            GameEnvironment.SlotState.StopGeneralFreeSpins -= OnStopFreeSpins;
        }

        void OnStopFreeSpins(SpinResponseEx spinResponseEx)
        {
            // Returns the frame to its default state; the response argument is not used.
            _fsFrameObject.StateMachine.PostEvent(new ParamEvent<FastString>("default"));
        }

        void OnStartFreeSpins(SpinResponseEx spinResponseEx)
        {
            _fsFrameObject.StateMachine.PostEvent(new ParamEvent<FastString>("show"));
        }
    }
}
