/*
 * Exposes a current and a previous response, covariant so a transition over a derived response
 * type can be used as one over its base.
 */
using ReelsEngine.BaseGame.ReelNetAPI;

namespace ReelsEngine.BaseGame.StateMachine.Transitions.Infra
{
    public interface IResponseTransition<out TResponse> where TResponse : SpinResponse
    {
        TResponse CurrentResponse { get; }
        TResponse PreviousResponse { get; }
    }
}
