/*
 * Raises the machines aggregator's SlotReady event when the state machine leaves its InitGame
 * state. The handler is attached in OnStart and detached in OnStop, so a stopped component does
 * not report readiness.
 */
using EventBus.Extensions;
using Evtero.Scene.V3;
using SYDENOR.Common.Utils;

namespace BRITEVEX.Machines.Slots.Components
{
    public class PreloaderComponent : SlotComponentBase
    {
        private readonly MachinesEventAggregator _machinesEventAggregator;

        public PreloaderComponent(MachinesEventAggregator machinesEventAggregator)
        {
            _machinesEventAggregator = machinesEventAggregator;
        }

        protected override void OnStart()
        {
            base.OnStart();

            StateMachine.InitGame.Exited += InitGameOnExited;
        }

        protected override void OnStop()
        {
            StateMachine.InitGame.Exited -= InitGameOnExited;

            base.OnStop();
        }

        private void InitGameOnExited()
        {
            _machinesEventAggregator.SlotReady.Raise();
        }
    }
}
