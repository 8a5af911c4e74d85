/*
 * Adapts the scatter mini-game to the mini-game API contract. Starting makes no server call and
 * returns an empty response straight away. Each player choice is sent as a mini-game win spin for
 * the stored game id, with no spin cheat.
 */
using System.Threading.Tasks;

using BRITEVEX.Machines.Networking.API;
using BRITEVEX.Machines.Networking.Model;
using SM.MinigameCore.Contracts;

using SYDENOR.Common.Model.Game;
using SpinCheat = BRITEVEX.Shared.API.Model.Game.SpinCheat;

namespace BRITEVEX.Machines.Slots.Games.Common.MiniGame.Scatter
{
    public class MiniGameScatterApi : IMiniGameApi<SpinMiniGameWinResponse, SpinMiniGameWinResponse>
    {
        private readonly IGameApi _gameApi;
        private readonly int _gameId;

        public MiniGameScatterApi(IGameApi gameApi, int gameId)
        {
            _gameApi = gameApi;
            _gameId = gameId;
        }

        public Task<SpinMiniGameWinResponse> StartMiniGameRequest()
        {
            return Task.FromResult(new SpinMiniGameWinResponse());
        }

        public Task<SpinMiniGameWinResponse> MiniGameActionRequest(int userChoice)
        {
            return _gameApi.SpinMiniGameWin(_gameId, SpinCheat.None, userChoice);
        }
    }
}
