/*
 * Exposes the game state machine's current and previous spin responses through IResponseHolder. It
 * reads the state machine from the environment on every access, so a state machine set later is
 * picked up. Both properties return null while the environment has no state machine.
 */
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.Components.Infra
{
    public class StateMachineResponseHolder : IResponseHolder
    {
        private readonly GameEnvironment _gameEnvironment;

        public StateMachineResponseHolder(GameEnvironment gameEnvironment)
        {
            _gameEnvironment = gameEnvironment;
        }

        public SpinResponseEx CurrentResponse
        {
            get
            {
                var stateMachine = _gameEnvironment.GameStateMachine;
                return stateMachine == null ? null : stateMachine.MakeRequest.CurrentResponse;
            }
        }

        public SpinResponseEx PreviousResponse
        {
            get
            {
                var stateMachine = _gameEnvironment.GameStateMachine;
                return stateMachine == null ? null : stateMachine.MakeRequest.PreviousResponse;
            }
        }
    }
}
