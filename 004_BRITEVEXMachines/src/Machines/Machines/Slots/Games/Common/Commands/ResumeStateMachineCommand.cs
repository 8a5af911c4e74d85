/*
 * Wraps resuming a game state machine typed on spin responses as a command. Execute makes the
 * single Resume call and produces no result.
 */
using ReelsEngine.BaseGame.StateMachine;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;

namespace BRITEVEX.Machines.Slots.Games.Common.Commands
{
    public class ResumeStateMachineCommand : ICommand
    {
        private readonly GameStateMachine<SpinResponseEx> _gameStateMachine;

        public ResumeStateMachineCommand(GameStateMachine<SpinResponseEx> gameStateMachine)
        {
            _gameStateMachine = gameStateMachine;
        }

        public void Execute()
        {
            _gameStateMachine.Resume();
        }
    }
}
