/*
 * Implements the game API by fetching pre-recorded JSON responses from the stage server. Each
 * StartGame and Spin call builds a URL from the server host, the game id, a stub id taken from
 * user settings and a running counter. It downloads the raw response, passes it through the
 * response tracker and converts it to the extended model. Consecutive spins fetch
 * spinResponse0.json, spinResponse1.json and so on. Spin arguments other than the game subtype id
 * don't change the request. Machine feature updates go straight to the wrapped API.
 */
using System;
using System.Threading.Tasks;
using BRITEVEX.GameNRE;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Networking;
using BRITEVEX.Machines.Networking.Model;
using SYDENOR.Common.Model.Game;
using SYDENOR.Common.Settings;

namespace BRITEVEX.Machines.GameMode
{
    using NreGameApi = BRITEVEX.Shared.API.NreGameApi;
    using Contracts = BRITEVEX.Contracts;
    internal partial class StubGameModeGameApi : Networking.API.IGameApi
    {
        private readonly NreGameApi _gameApi;
        private readonly MachinesProviderFactory _providerFactory;
        private readonly Networking.API.IResponseTracker _responseTracker;
        private readonly SYDENOR.Common.SettingProperty<string> _gameApiStubId;

        private const string _stubsPathPattern = "/stage/vs_crossplatform/config/ResponseStubs/Game{0}/pack";
        private const string _responsFileNamePattern = "/spinResponse{0}.json";
        private const string _startGamesFileNamePattern = "/startGameResponse{0}.json";
        private readonly string _stageUrl;

        /// <summary>
        /// Per-instance counters that start at zero and are never reset, so a new instance starts
        /// again from the first stub file.
        /// </summary>
        private int _responsId = 0;
        private int _startGameId = 0;

        public StubGameModeGameApi(
            NreGameApi gameApi,
            MachinesProviderFactory providerFactory,
            Networking.API.IResponseTracker responseTracker,
            Contracts.Settings.IAppSettings appSettings,
            UserSettingsProvider userSettingsProvider)
        {
            _gameApi = gameApi;
            _providerFactory = providerFactory;
            _responseTracker = responseTracker;
            _gameApiStubId = userSettingsProvider.GetProperty<string>("GameApiStubId");
            var uri = new Uri(appSettings.CurrentServerUrl.Value);
            // Only the host of the current server URL is kept: scheme, port and path are dropped,
            // and http is always used.
            _stageUrl = "http://" + uri.Host;
        }

        public async Task<StartGameResponseEx> StartGame(int gameTypeId, long contestId)
        {
            // The stub id is appended right after "pack" with no separator. For example, game type
            // 5, stub id 2 and counter 0 give .../Game5/pack2/startGameResponse0.json.
            var url = _stageUrl +
                      String.Format(_stubsPathPattern, gameTypeId) +
                      _gameApiStubId.Value +
                      String.Format(_startGamesFileNamePattern, _startGameId++);
            
            var gameResponse = await _gameApi.GetResponseAsync<NreStartGameResponse>(url);
            // The tracker gets the raw response before conversion, and conversion waits until
            // tracking finishes.
            await _responseTracker.ProcessResponse(gameResponse);
            
            return Convert<NreStartGameResponse, StartGameResponseEx>(gameResponse);
        }

        public async Task<SpinResponseEx> Spin(
            int gameSubTypeId,
            int betId,
            double betValue,
            int betMultiplierId,
            double betMultiplierValue,
            int linesCount,
            double totalBet,
            SpinCheat cheat = SpinCheat.None,
            int[][] cheatLinesConfig = null,
            string specialConfig = null)
        {
            var url = _stageUrl +
                      String.Format(_stubsPathPattern, gameSubTypeId) +
                      _gameApiStubId.Value                            +
                      String.Format(_responsFileNamePattern, _responsId);
            // Incremented before the download, so a failed request still moves on to the next file
            // next time.
            _responsId++;
            
            var gameResponse = await _gameApi.GetResponseAsync<NreSpinResponse>(url);
            await _responseTracker.ProcessResponse(gameResponse);
            
            return Convert<NreSpinResponse, SpinResponseEx>(gameResponse);
        }

        public Task<NreGameFeaturesInfo> UpdateMachineFeatures(int gameSubTypeId)
        {
            return _gameApi.UpdateMachineFeatures(gameSubTypeId);
        }
        
        private TOut Convert<TIn, TOut>(TIn data)
        {
            var provider = _providerFactory.GetProvider<TIn, TOut>();
            return provider.ConvertObject(data);
        }
    }
}
