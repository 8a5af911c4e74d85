/*
 * When the state machine finishes the init-to-idle transition, plays the intro object's show state
 * with the bottom panel and cheat area disabled. It then removes the intro from the root scene and
 * enables both again.
 */
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using BRITEVEX.Machines.Slots.Components;
using static Evtero.Unit;

namespace BRITEVEX.Machines.Slots.Games.Game313
{
    internal class WildSeasonsStartSlotFeatureComponent : SlotComponentBase
    {
        private readonly MachinesEventAggregator _machinesEventAggregator;

        public WildSeasonsStartSlotFeatureComponent(MachinesEventAggregator machinesEventAggregator)
        {
            _machinesEventAggregator = machinesEventAggregator;
        }

        protected override void OnInitialize()
        {
            StateMachine.InitToIdle.Finished += OnSlotStart;
        }

        private async void OnSlotStart()
        {
            _machinesEventAggregator.DisableBottomPanel.OnNext(Nothing);
            _machinesEventAggregator.DisableCheatArea.OnNext(Nothing);

            var obj = GameEnvironment.RootScene.FindById<SceneObject>("intro");
            // Awaited so the panel and cheat area stay disabled until the show state completes.
            await obj.PostStateMachineEventAsync("show");

			// Removed from the root scene once it has played.
			GameEnvironment.RootScene.RemoveChild(obj);

            _machinesEventAggregator.EnableBottomPanel.OnNext(Nothing);
            _machinesEventAggregator.EnableChaetArea.OnNext(Nothing);
        }
    }
}
