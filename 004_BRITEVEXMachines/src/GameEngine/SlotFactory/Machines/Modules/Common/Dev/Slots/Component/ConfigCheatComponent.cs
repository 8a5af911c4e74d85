/*
 * Developer component that turns two cheat events into spin cheats on the game state machine.
 * ConfigCheatEvent sets BigWin and ConfigInfinityCheatEvent sets InfinityJackpot.
 */
using Core.Controllers.Infra.Events;
using SYDENOR.Common.Model.Game;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Components.Dev
{
    class ConfigCheatComponent : SlotComponentBase
    {
        private readonly GameStateMachineComponent _gameStateMachineComponent;

        public ConfigCheatComponent(GameStateMachineComponent gameStateMachineComponent)
        {
            _gameStateMachineComponent = gameStateMachineComponent;
        }

        protected override bool HandleEvent(IEvent e)
        {
            if (e is ConfigCheatEvent)
            {
                _gameStateMachineComponent.SetCheat(SpinCheat.BigWin);
            }

            // Both checks are separate ifs, and every event, matched or not, still goes on to the
            // base handler below.
            if (e is ConfigInfinityCheatEvent)
            {
                _gameStateMachineComponent.SetCheat(SpinCheat.InfinityJackpot);
            }

            return base.HandleEvent(e);
        }
    }
}
