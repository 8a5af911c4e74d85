/*
 * Clears scatter and bonus flags on spin responses for this game's state machine. The start-game
 * response and each response entering the end-of-free-spins state lose IsScatter, and every
 * non-null result of a spin request loses IsBonus, so later states never see those flags set.
 */
using System.Threading.Tasks;
using ReelsEngine.BaseGame.StateMachine.States;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Shared.Common;

namespace BRITEVEX.Machines.Slots.Games.Game38
{
    internal class SpinUpGameStateMachineComponent : GameStateMachineComponent
    {
        public SpinUpGameStateMachineComponent(Evtero.Game game, Networking.API.IGameApi gameApi, BetManager betManager, ExecutionStrategies executionStrategies, MachinesExecutionStrategies machinesExecutionStrategies, StartBonusGameComponent startBonusGameComponent, MachinesEventAggregator machinesEventAggregator) : base(game, gameApi, betManager, executionStrategies, machinesExecutionStrategies, startBonusGameComponent, machinesEventAggregator)
        {
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // SkipScatter ignores its second argument, so default is passed; this runs once, after
            // base initialization.
            SkipScatter(StartGameResponse, default(SpinResponseEx));
        }

        protected override void OnStart()
        {
            // Hooked only between start and stop; OnStop removes the same handler so a restart
            // does not attach it twice.
            StateMachine.EndOfFreeSpins.ParamedEntering += SkipScatter;
        }

        protected override void OnStop()
        {
            StateMachine.EndOfFreeSpins.ParamedEntering -= SkipScatter;
        }

        private void SkipScatter(SpinResponseEx current, SpinResponseEx previous)
        {
            current.IsScatter = false;
        }

        public override async Task<SpinResponseEx> DoRequest()
        {
            var result = await base.DoRequest();

            // A null result is returned unchanged, with no flag cleared.
            if (result != null)
            {
                result.IsBonus = false;
            }

            return result;
        }
    }
}
