/*
 * A state tied to one spin response type. It raises entering, entered and exited events carrying
 * that response, and exposes the current and previous responses.
 */
using ReelsEngine.BaseGame.ReelNetAPI;

namespace ReelsEngine.BaseGame.StateMachine.States
{
    public interface IResponseState<TResponse> where TResponse : SpinResponse
    {
        event StateParamedAction<TResponse> ParamedEntering;

        event StateParamedAction<TResponse> ParamedEntered;

        event StateParamedAction<TResponse> ParamedExited;

        TResponse CurrentResponse { get; }

        TResponse PreviousResponse { get; }
    }
}
