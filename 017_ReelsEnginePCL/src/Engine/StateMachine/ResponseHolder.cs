/*
 * Holds current and previous responses; GameStateMachine shares one instance with its states and
 * transitions.
 */
namespace ReelsEngine.BaseGame.StateMachine
{
    using ReelsEngine.BaseGame.ReelNetAPI;

    public class ResponseHolder<TResponse> where TResponse : SpinResponse
    {
        public TResponse CurrentResponse;

        public TResponse PreviousResponse;
    }
}
