using ReelsEngine.BaseGame.ReelNetAPI;

namespace ReelsEngine.BaseGame.StateMachine.States
{
    /// <summary>A state of the game state machine that carries the server's current and previous spin response.</summary>
    public interface IResponseState<TResponse> where TResponse : SpinResponse
    {
        event StateParamedAction<TResponse> ParamedEntering;

        event StateParamedAction<TResponse> ParamedEntered;

        event StateParamedAction<TResponse> ParamedExited;

        TResponse CurrentResponse { get; }

        TResponse PreviousResponse { get; }
    }
}
