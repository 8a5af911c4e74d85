/*
 * Dims the progress panel while free spins run and shows it again afterward. Each change also
 * dispatches an event with an id, so other listeners can follow. Handlers attach in OnStart and
 * detach in OnStop, so the panel reacts only between those two calls.
 */
using Evtero.Scene.V3;
using Evtero.Ext;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.SlotEventDispatcher;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Builders.ProgressiveMeter {
    public class ProgressiveMeterDisableComponent : SlotComponentBase {

        private ControlNode _progressBarPanel;

        protected override void OnInitialize() {
            base.OnInitialize();
            _progressBarPanel = GameEnvironment.RootScene.BfSearch<ControlNode>("progress_panel");
        }

        protected override void OnStart() {
            base.OnStart();
            // Both a fresh free-spin start and a recovered free-spin session dim the panel; only
            // leaving EndOfFreeSpins shows it again.
            StateMachine.BeginFreeSpins.Entered += DisableProgressBar;
            StateMachine.FreeSpinRecovery.Entered += DisableProgressBar;
            StateMachine.EndOfFreeSpins.Exited += EnableProgressBar;
        }

        protected override void OnStop() {
            StateMachine.BeginFreeSpins.Entered -= DisableProgressBar;
            StateMachine.FreeSpinRecovery.Entered -= DisableProgressBar;
            StateMachine.EndOfFreeSpins.Exited -= EnableProgressBar;
            base.OnStop();
        }

        private void DisableProgressBar() {
            _progressBarPanel.PostStateMachineEvent("dimmed");
            GameEnvironment.SlotEventDispatcher.Dispatch(new SimpleEventWithId("ProgressiveMeterDisableEventId"));
        }

        private void EnableProgressBar() {
            _progressBarPanel.PostStateMachineEvent("show");
            GameEnvironment.SlotEventDispatcher.Dispatch(new SimpleEventWithId("ProgressiveMeterEnableEventId"));
        }
    }
}
