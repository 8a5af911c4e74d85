/*
 * Asynchronously produces one response whose type is SpinResponse or a subclass of it.
 */
using System.Threading.Tasks;
using ReelsEngine.BaseGame.ReelNetAPI;

namespace ReelsEngine.BaseGame.StateMachine
{
    public interface ISpinRequestor<TResponse> where TResponse : SpinResponse
    {
        Task<TResponse> DoRequest();
    }
}
