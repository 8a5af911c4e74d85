/*
 * Generic contract with two requests: a start request and an action request that carries an
 * integer user choice.
 */
using System.Threading.Tasks;

namespace SM.MinigameCore.Contracts
{
    public interface IMiniGameApi<TStartResponse, TClickResponse>
    {
        Task<TStartResponse> StartMiniGameRequest();

        Task<TClickResponse> MiniGameActionRequest(int userChoice);
    }
}
