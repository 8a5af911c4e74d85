/*
 * Adapts the game API interface onto the NRE backend client. Each call forwards its arguments to
 * the backend and awaits the reply. Most replies then go through Convert, which asks the provider
 * factory for the converter registered for that source and target type pair and returns its result
 * to the caller.
 */
using System;
using System.Threading.Tasks;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Shared.API;
using BRITEVEX.Shared.API.Model.Game;
using BRITEVEX.Shared.API.Model.GameNRE;
using NreStartGameResponse = BRITEVEX.GameNRE.Model.NreStartGameResponse;
using NreSpinResponse = BRITEVEX.GameNRE.Model.NreSpinResponse;
using NreBonusGameResponse = BRITEVEX.GameNRE.Model.NreBonusGameResponse;
using NreSpinMiniGameWinResponse = BRITEVEX.GameNRE.Model.NreSpinMiniGameWinResponse;
using ICommonRequest = ReelsEngine.BaseGame.ReelNetAPI.ICommonRequest;

namespace BRITEVEX.Machines.Networking.API
{
    public partial class GameApiNreProvider : IGameApi
    {
        /// <summary>
        /// Backend client that every method in this class forwards to.
        /// </summary>
        private readonly NreGameApi _gameApi;
        /// <summary>
        /// Source of the per-type converters that Convert uses to turn backend models into the
        /// interface's response types.
        /// </summary>
        private readonly MachinesProviderFactory _providerFactory;

        public GameApiNreProvider(NreGameApi gameApi, MachinesProviderFactory providerFactory)
        {
            _gameApi = gameApi;
            _providerFactory = providerFactory;
        }

        public async Task<StartGameResponseEx> StartGame(int gameTypeId, long contestId)
        {
            // ConfigureAwait(false) lets the conversion run off the caller's synchronization
            // context, so a converter must not depend on it.
            return Convert<NreStartGameResponse, StartGameResponseEx>(await _gameApi.StartGame(gameTypeId, contestId).ConfigureAwait(false));
        }

        public async Task<SpinResponseEx> Spin(int gameSubTypeId, int betId, double betValue, int betMultiplierId, int betMultiplierValue, int linesCount, double totalBet, SpinCheat cheat = SpinCheat.None, int[][] cheatLinesConfig = null)
        {
            return Convert<NreSpinResponse, SpinResponseEx>(await _gameApi.Spin(gameSubTypeId, betId, betValue, betMultiplierId, betMultiplierValue, linesCount, totalBet, cheat, cheatLinesConfig).ConfigureAwait(false));
        }

        /// <summary>
        /// Returns the backend bonus model as it comes, with no conversion step, unlike the other
        /// methods that return data.
        /// </summary>
        public async Task<NreBonusGameResponse> IgnoreBonus(int gameSubTypeId)
        {
            return await _gameApi.IgnoreBonus(gameSubTypeId).ConfigureAwait(false);
        }

        public async Task DropReplayBonus(int gameSubTypeId)
        {
            // Only awaits the backend call; nothing comes back to convert.
            await _gameApi.DropReplayBonus(gameSubTypeId).ConfigureAwait(false);
        }

        public async Task<CommonResponse> StartBonusGame(int gameSubTypeId, bool isRestored, int userChoice)
        {
            // Only the subtype and user choice reach the backend.
            return Convert<NreBonusGameResponse, CommonResponse>(await _gameApi.StartBonusGame(gameSubTypeId, userChoice).ConfigureAwait(false));
        }

        public async Task<CommonResponse> BonusChoose(int gameSubTypeId, int userChoice, long bonusId, BonusCheat cheat = BonusCheat.None, string addInfo = null)
        {
            // Cheat and extra info pass through unchanged, with their defaults of None and null.
            return Convert<NreBonusGameResponse, CommonResponse>(await _gameApi.BonusChoose(gameSubTypeId, userChoice, bonusId, cheat, addInfo).ConfigureAwait(false));
        }

        public async Task<SpinMiniGameWinResponse> SpinMiniGameWin(int gameSubTypeId, SpinCheat cheat = SpinCheat.None, int choose = 1)
        {
            // Maps onto the backend's GetSpinMiniGameWin; choose defaults to 1.
            return Convert<NreSpinMiniGameWinResponse, SpinMiniGameWinResponse>(await _gameApi.GetSpinMiniGameWin(gameSubTypeId, cheat, choose).ConfigureAwait(false));
        }

        #region Utilities
        /// <summary>
        /// Looks up a converter on every call instead of caching one, so it always uses whatever
        /// the factory currently returns for that type pair.
        /// </summary>
        private TOut Convert<TIn, TOut>(TIn data)
        {
            var provider = _providerFactory.GetProvider<TIn, TOut>();
            return provider.ConvertObject(data);
        }
        #endregion
    }
}
