using System.Threading.Tasks;

namespace SM.MinigameCore.Contracts
{
    // A mini game's requests to the server: the start (what the game opens with) and each pick of the player.
    public interface IMiniGameApi<TStartResponse, TClickResponse>
    {
        Task<TStartResponse> StartMiniGameRequest();

        Task<TClickResponse> MiniGameActionRequest(int userChoice);
    }
}
