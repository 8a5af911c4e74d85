using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.Components.Infra
{
    /// <summary>
    /// The spins' responses of a machine as its game state machine's MakeRequest state holds them (the current one
    /// and the one before); read each time, so it follows the state machine the environment has at the moment.
    /// </summary>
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
