/*
 * Adapts the IGameApi contract onto a GameApi client: each call forwards to one GameApi method
 * with the session string from the shared GameSession, then maps the wire response into the type
 * the interface returns. That mapping goes through Convert, which asks MachinesProviderFactory for
 * a converter keyed by the input and output types. The multiply-win calls map onto the Don start,
 * next and collect endpoints. DropReplayBonus and UpdateMachineFeatures make no network call.
 */
using System.Threading.Tasks;
using Evtero.Ext;
using ReelsEngine.BaseGame.ReelNetAPI;
using BRITEVEX.Machines.Factories;
using BRITEVEX.Machines.Networking.Api;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Networking.Model.Don;
using BRITEVEX.Machines.Networking.Provider;
using BRITEVEX.Shared.API;
using BRITEVEX.Shared.API.Model.Game;
using SpinResponse = BRITEVEX.Shared.API.Model.Game.SpinResponse;
using BRITEVEX.Shared.API.Model.GameNRE;
using BRITEVEX.Shared.Common.Model;
using InvalidOperationException = System.InvalidOperationException;

namespace BRITEVEX.Machines.Networking.API
{
    public class GameApiOreProvider : IGameApi
    {
        /// <summary>
        /// Supplies the session for every request, so a session must be set before any call here is
        /// made.
        /// </summary>
        private readonly GameApi _gameApi;
        private readonly MachinesProviderFactory _providerFactory;
        private readonly GameSession _gameSession;

        public GameApiOreProvider(GameApi gameApi, MachinesProviderFactory providerFactory, GameSession gameSession)
        {
            _gameApi = gameApi;
            _providerFactory = providerFactory;
            _gameSession = gameSession;
        }

        /// <summary>
        /// Awaits with ConfigureAwait(false), as every async method here does, so the code after
        /// the await and the conversion may run off the caller's synchronization context.
        /// </summary>
        public async Task<StartGameResponseEx> StartGame(int gameTypeId, long contestId)
        {
            var response = await _gameApi.StartGame(
                gameTypeId,
                _gameSession.Session)
                .ConfigureAwait(false);
            return Convert<StartGameResponse, StartGameResponseEx>(response);
        }

        public async Task<SpinResponseEx> Spin(
            int gameSubTypeId,
            int betId,
            double betValue,
            int betMultiplierId,
            int betMultiplierValue,
            int linesCount,
            double totalBet,
            SpinCheat cheat = SpinCheat.None,
            int[][] cheatLinesConfig = null)
        {
            var response = await _gameApi.Spin(
                gameSubTypeId,
                linesCount,
                betId,
                _gameSession.Session,
                cheat
            ).ConfigureAwait(false);
            return Convert<SpinResponse, SpinResponseEx>(response);
        }

        /// <summary>
        /// Builds the result in two stages: it converts the response to a CommonResponse and then
        /// to the NRE model.
        /// </summary>
        public async Task<BRITEVEX.GameNRE.Model.NreBonusGameResponse> IgnoreBonus(int gameSubTypeId)
        {
            var response = await _gameApi.IgnoreBonus(
                gameSubTypeId,
                _gameSession.Session)
                .ConfigureAwait(false);
            // A null response is not converted; it gives null, and the method then returns null.
            var common = response == null ? null : BRITEVEX.Machines.Utils.CommonResponseTaskExtensions.ToNreModel(Convert<BonusGameResponse, CommonResponse>(response));
            // Serializes the NRE model to JSON and reads it back, so the result has the
            // NreBonusGameResponse type. This works only for members whose JSON names match
            // between the two types; members that do not match stay at their defaults.
            return common == null ? null : Newtonsoft.Json.JsonConvert.DeserializeObject<BRITEVEX.GameNRE.Model.NreBonusGameResponse>(Newtonsoft.Json.JsonConvert.SerializeObject(common));
        }

        public Task DropReplayBonus(int gameSubTypeId)
        {
            // Returns an already completed task, so awaiting it finishes at once and nothing is
            // sent.
            return TaskUtils.CompletedTask;
        }

        public Task<BRITEVEX.GameNRE.Model.NreGameFeaturesInfo> UpdateMachineFeatures(int gameSubTypeId)
        {
            // Callers always get a completed task with a null result and must handle the null.
            return Task.FromResult<BRITEVEX.GameNRE.Model.NreGameFeaturesInfo>(null);
        }

        public async Task<CommonResponse> StartBonusGame(int gameSubTypeId, bool isRestored, int userChoice)
        {
            var response = await _gameApi.StartBonusGame(
                gameSubTypeId,
                isRestored ? "true" : "",
                _gameSession.Session
            ).ConfigureAwait(false);
            return Convert<BonusGameResponse, CommonResponse>(response);
        }

        public async Task<CommonResponse> BonusChoose(int gameSubTypeId, int userChoice, long bonusId,
            BonusCheat cheat = BonusCheat.None, string addInfo = null)
        {
            var response = await _gameApi.BonusChoose(
                gameSubTypeId,
                userChoice,
                bonusId,
                _gameSession.Session,
                cheat,
                addInfo
                ).ConfigureAwait(false);
            return Convert<BonusGameResponse, CommonResponse>(response);
        }

        public async Task<SpinMiniGameWinResponse> SpinMiniGameWin(int gameSubTypeId,
            SpinCheat cheat = SpinCheat.None, int choose = 1)
        {
            var response = await _gameApi.SpinMiniGameWin(
                gameSubTypeId,
                _gameSession.Session,
                choose
            ).ConfigureAwait(false);

            return Convert<OreSpinMiniGameWinResponse, SpinMiniGameWinResponse>(response);
        }

        public async Task<MultiplyWinResponse> MultiplyWinStart(int gameSubTypeId)
        {
            // Each Don response type has its own converter, and all three lead to
            // MultiplyWinResponse.
            var response = await _gameApi.DonStart(
                gameSubTypeId,
                _gameSession.Session
            ).ConfigureAwait(false);
            return Convert<DonStartResponse, MultiplyWinResponse>(response);
        }

        public async Task<MultiplyWinResponse> MultiplyWinSelect(int gameSubTypeId, int userSelection)
        {
            var response = await _gameApi.DonNext(
               gameSubTypeId,
               _gameSession.Session,
               userSelection,
               0
           ).ConfigureAwait(false);

            return Convert<DonNextResponse, MultiplyWinResponse>(response);
        }

        public async Task<MultiplyWinResponse> MultiplyWinCollect(int gameSubTypeId)
        {
            var response = await _gameApi.DonCollect(
                gameSubTypeId,
                _gameSession.Session
            ).ConfigureAwait(false);

            return Convert<DonCollectResponse, MultiplyWinResponse>(response);
        }

        private TOut Convert<TIn, TOut>(TIn data)
        {
            // Looks up the converter on every call by the pair of generic types. For example, Spin
            // asks for the SpinResponse to SpinResponseEx converter, so a new response type needs
            // a matching converter registered in the factory.
            var provider = _providerFactory.GetProvider<TIn, TOut>();
            return provider.ConvertObject(data);
        }
    }
}
