/*
 * Sends bonus mini-game requests for one slot through the game API and converts the start reply to
 * the NRE model. StartMiniGameRequest must run first, because it stores the bonus unique id from
 * its response. Each later MiniGameActionRequest sends that id along with the player's choice, no
 * bonus cheat, an empty free-game cheat string and null as the last argument.
 */
using System.Threading.Tasks;

using SM.MinigameCore.Contracts;
using BRITEVEX.Machines.Networking.API;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Utils;

using SYDENOR.Common.Model.Game;

namespace BRITEVEX.Machines.Slots.Games.Common.MiniGame.Bonus
{
    public class MiniGameBonusApi : IMiniGameApi<CommonResponse, CommonResponse>
    {
        private readonly IGameApi _gameApi;
        private readonly int _slotId;
        private readonly int _miniGameId;
        /// <summary>
        /// This stays zero until StartMiniGameRequest completes, so an action request sent earlier
        /// carries zero.
        /// </summary>
        private int _bonusUniqueId;

        public MiniGameBonusApi(IGameApi gameApi, int slotId, int miniGameId)
        {
            _gameApi = gameApi;
            _slotId = slotId;
            _miniGameId = miniGameId;
        }

        public async Task<CommonResponse> StartMiniGameRequest()
        {
            var response = (await _gameApi.StartBonusGame(
                _slotId, 
                _miniGameId)).ToNreModel();
            _bonusUniqueId = response.bonusUniqueId;
            return response;
        }

        public Task<CommonResponse> MiniGameActionRequest(int userChoice)
        {
            var cheat = BonusCheat.None;
            var freeGameCheat = string.Empty;
            return _gameApi.BonusChoose(
                _slotId,
                userChoice,
                _bonusUniqueId,
                cheat,
                freeGameCheat,
                null);
        }
    }
}
