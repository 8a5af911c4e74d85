/*
 * Routes bonus, mini-game and multiply-win calls to a server-backed provider that is created on
 * first use. Spin instead converts its arguments and goes to another Spin overload of this class.
 */
using System;
using System.Threading.Tasks;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Shared.API.Model.Game;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.GameMode
{
    internal partial class StubGameModeGameApi
    {
        private Networking.API.GameApiNreProvider _serverApi;

        /// <summary>
        /// Created once, on first access, from _gameApi and _providerFactory, so both must be set
        /// by then.
        /// </summary>
        private Networking.API.GameApiNreProvider ServerApi
        {
            get { return _serverApi ?? (_serverApi = new Networking.API.GameApiNreProvider(_gameApi, _providerFactory)); }
        }

        public Task<SpinResponseEx> Spin(int gameSubTypeId, int betId, double betValue, int betMultiplierId, int betMultiplierValue,
            int linesCount, double totalBet, SpinCheat cheat = SpinCheat.None, int[][] cheatLinesConfig = null)
        {
            // The cheat is mapped to the other SpinCheat enum by member name, and a name with no
            // match there falls back to None. Example: SpinCheat.None becomes "None", which parses
            // to the other None.
            SYDENOR.Common.Model.Game.SpinCheat stubCheat;
            if (!Enum.TryParse(cheat.ToString(), out stubCheat))
            {
                stubCheat = SYDENOR.Common.Model.Game.SpinCheat.None;
            }

            // The multiplier value is widened to double, and a trailing null argument selects the
            // other overload.
            return Spin(gameSubTypeId, betId, betValue, betMultiplierId, (double)betMultiplierValue, linesCount, totalBet, stubCheat,
                cheatLinesConfig, null);
        }

        /// <summary>
        /// This and the following methods pass their arguments unchanged to the provider and return
        /// its task.
        /// </summary>
        public Task<BRITEVEX.GameNRE.Model.NreBonusGameResponse> IgnoreBonus(int gameSubTypeId)
        {
            return ServerApi.IgnoreBonus(gameSubTypeId);
        }

        public Task DropReplayBonus(int gameSubTypeId)
        {
            return ServerApi.DropReplayBonus(gameSubTypeId);
        }

        public Task<CommonResponse> StartBonusGame(int gameSubTypeId, bool isRestored, int userChoice)
        {
            return ServerApi.StartBonusGame(gameSubTypeId, isRestored, userChoice);
        }

        public Task<CommonResponse> BonusChoose(int gameSubTypeId, int userChoice, long bonusId, BonusCheat cheat = BonusCheat.None, string addInfo = null)
        {
            return ServerApi.BonusChoose(gameSubTypeId, userChoice, bonusId, cheat, addInfo);
        }

        public Task<SpinMiniGameWinResponse> SpinMiniGameWin(int gameSubTypeId, SpinCheat cheat = SpinCheat.None, int choose = 1)
        {
            return ServerApi.SpinMiniGameWin(gameSubTypeId, cheat, choose);
        }

        public Task<MultiplyWinResponse> MultiplyWinStart(int gameSubTypeId)
        {
            return ServerApi.MultiplyWinStart(gameSubTypeId);
        }

        public Task<MultiplyWinResponse> MultiplyWinSelect(int gameSubTypeId, int userSelection)
        {
            return ServerApi.MultiplyWinSelect(gameSubTypeId, userSelection);
        }

        public Task<MultiplyWinResponse> MultiplyWinCollect(int gameSubTypeId)
        {
            return ServerApi.MultiplyWinCollect(gameSubTypeId);
        }
    }
}
