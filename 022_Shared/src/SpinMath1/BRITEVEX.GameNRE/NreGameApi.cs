/*
 * Client for the game server's plugin endpoints. It builds a request object, serializes it to JSON
 * inside a form-encoded client_request field, and sends it through the request conveyor; the
 * processBetAction calls (mini-game win, spin, bonus steps) also add an action field. The protocol
 * version, origin id and service info are shared state stamped into the requests, so the Set
 * methods should run first; until then the version is "0" and the other two are null. Cheat enums
 * map to server constants that swap the request for a cheat subtype. GetResponseAsync instead
 * fetches a URL directly over HTTP.
 */
using BRITEVEX.GameNRE.Model;
using BRITEVEX.GameNRE.Model.Game;
using ApiCommunication.API.Infra.Conveyor;
using ApiCommunication.Network;
using Core.Http;
using Newtonsoft.Json;
using SYDENOR.Common.Dal.Communicators;
using SYDENOR.Common.Dal.Model.UniformRequest;
using SYDENOR.Common.Model.Game;
using BRITEVEX.Contracts.Session;
using BRITEVEX.GameNRE.Model.Cheat;
using BRITEVEX.GameNRE.Model.Converters;
using BRITEVEX.TextResources;
using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;

namespace BRITEVEX.GameNRE
{
    public class NreGameApi
    {
        /// <summary>
        /// StartGame and the processBetAction calls place their fields in the body; spin, mini-game
        /// and bonus calls all share ProcessBetRpc and are told apart by the action field.
        /// </summary>
        private static readonly RpcAddress StartGameRpc = new RpcAddress(ServerCommunicator.Machines, "json/plugin/startGame", RequestPlacement.Body);
        private static readonly RpcAddress ProcessBetRpc = new RpcAddress(ServerCommunicator.Machines, "json/plugin/processBetAction", RequestPlacement.Body);
        /// <summary>
        /// Declared with route-parameter placement and GET, unlike the two body-placed RPCs above,
        /// yet UpdateTotalBets builds its fields the same way.
        /// </summary>
        private static readonly RpcAddress GetAvailableTotalBets = new RpcAddress(ServerCommunicator.Machines, "json/plugin/availableTotalBets", RequestPlacement.RouteParameters, Core.Http.HttpMethod.GET);

        private readonly IRequestConveyor _requestConveyor;
        private readonly IHttpService _httpService;
        /// <summary>
        /// Set to "0" in the constructor and copied into each request's protocolVersion until
        /// SetGameProtocolVersion replaces it.
        /// </summary>
        private string _gameProtocolVersion;
        /// <summary>
        /// Both stay null until SetOriginId and SetMachineSessionGuid run, so requests built before
        /// that send null for them.
        /// </summary>
        private string _originId;
        private NreServiceInfo _serviceInfo;


        public NreGameApi(IGameSession gameSession, IRequestConveyor requestConveyor, IHttpService httpService)
        {
            _requestConveyor = requestConveyor;
            _httpService = httpService;
            _gameProtocolVersion = "0";
        }

        #region Rpc Requests

        /// <summary>
        /// Sends the sub type, protocol version and origin id, without service info, as a single
        /// client_request field with no action.
        /// </summary>
        public async Task<NreStartGameResponse> StartGame(int gameTypeId)
        {
            var dto = new NreStartGameRequestObject
            {
                gameSubTypeId = gameTypeId,
                protocolVersion = _gameProtocolVersion,
                originId = _originId
            };

            // The lambda builds the form fields only when the conveyor invokes it, serializing dto
            // at that time.
            Func<object> getRequest = () => new UniformRequest().WithField("client_request", JsonConvert.SerializeObject(dto)).Fields;

            return await _requestConveyor.MakeRequest<NreStartGameResponse>(StartGameRpc, getRequest, new RequestExecutionParams(), null, "application/x-www-form-urlencoded")
                .ConfigureAwait(false);
        }

        /// <summary>
        /// Requests the mini-game result for the given choice, which defaults to 1.
        /// </summary>
        public async Task<NreSpinMiniGameWinResponse> GetSpinMiniGameWin(int gameSubTypeId,
            SpinCheat cheat = SpinCheat.None, int choose = 1)
        {
            var dto = new NreGetSpinMiniGameWinRequestObject
            {
                gameSubTypeId = gameSubTypeId,
                choose = choose,
                bonusUniqueId = null,
                additionalParams = null,
                serviceInfo = _serviceInfo,
                protocolVersion = _gameProtocolVersion,
                originId = _originId
            };

            // A cheat that maps to a constant replaces dto with the cheat subtype, built from dto,
            // that constant and cheatChoose; cheatChoose is "9" only for WinBonusRound and null
            // otherwise.
            var cheatValue = GetCheatConstant(cheat);
            var cheatChoose = cheat == SpinCheat.WinBonusRound ? "9" : null;
            if (cheatValue != null)
            {
                dto = new NreGetSpinMiniGameWinWithCheatRequestObject(dto, cheatValue, cheatChoose);
            }

            // Because dto may now be the subtype, serialization of its runtime type writes the
            // subtype's extra members too.
            Func<object> getRequest = () =>
                new UniformRequest()
                    .WithField("client_request", JsonConvert.SerializeObject(dto))
                    .WithField("action", "GET_SPIN_MINI_GAME_WIN")
                    .Fields;

            return await _requestConveyor.MakeRequest<NreSpinMiniGameWinResponse>(ProcessBetRpc, getRequest, new RequestExecutionParams(), null,
                "application/x-www-form-urlencoded").ConfigureAwait(false);
        }

        /// <summary>
        /// Plays one spin under a new client Guid; the cheat arguments matter only when cheat maps
        /// to a constant.
        /// </summary>
        public async Task<NreSpinResponse> Spin(int gameSubTypeId, int linesCount, double totalBet,
            SpinCheat cheat = SpinCheat.None, int[][] cheatLinesConfig = null, string specialConfig = null)
        {
            var cleintGuid = Guid.NewGuid();
            var dto = new NreSpinRequestObject
            {
                gameSubTypeId = gameSubTypeId,
                totalBet = totalBet,
                serviceInfo = _serviceInfo,
                protocolVersion = _gameProtocolVersion,
                clientGuid = cleintGuid,
                originId = _originId
            };

            var cheatValue = GetCheatConstant(cheat);
            // A non-null specialConfig wins over cheatLinesConfig; otherwise GetCheatValue
            // flattens the lines, e.g. {{1,2},{3}} becomes "{1,2};{3}".
            var cheatConfig = specialConfig ?? GetCheatValue(cheatLinesConfig);
            // Without a cheat constant, the computed config is dropped and the plain request is
            // sent.
            if (cheatValue != null)
            {
                dto = new NreSpinWithCheatRequestObject(dto, cheatValue, cheatConfig);
            }

            Func<object> getRequest = () =>
                new UniformRequest()
                    .WithField("client_request", JsonConvert.SerializeObject(dto))
                    .WithField("action", "SPIN")
                    .Fields;

            var response = await _requestConveyor.MakeRequest<NreSpinResponse>(ProcessBetRpc, getRequest, new RequestExecutionParams(), null,
                "application/x-www-form-urlencoded").ConfigureAwait(false);
            // Replaces any clientGuid the server sent with the Guid generated above, in its
            // standard string form.
            response.spinResult.clientGuid = cleintGuid.ToString();
            return response;
        }

        /// <summary>
        /// Fetches the available total bets; a positive multiplier switches the request to the
        /// by-range subtype.
        /// </summary>
        public async Task<NreTotalBets> UpdateTotalBets(int gameSubTypeId, double totalBetMultiplier)
        {
            var dto = new NreUpdateTotalBetsRequestObject
            {
                gameSubTypeId = gameSubTypeId,
                serviceInfo = _serviceInfo,
                protocolVersion = _gameProtocolVersion
            };

            // Zero or a negative value keeps the base request; for example, 1.5 rebuilds dto as
            // the by-range subtype with totalBetMultiplier 1.5 and the same sub type, service info
            // and version.
            if (totalBetMultiplier > 0)
            {
                dto = new NreUpdateTotalBetsByRangeRequestObject
                {
                    gameSubTypeId = gameSubTypeId,
                    serviceInfo = _serviceInfo,
                    protocolVersion = _gameProtocolVersion,
                    totalBetMultiplier = totalBetMultiplier
                };
            }

            // As in StartGame, only client_request is sent, with no action field.
            Func<object> getRequest = () => new UniformRequest().WithField("client_request", JsonConvert.SerializeObject(dto)).Fields;

            return await _requestConveyor.MakeRequest<NreTotalBets>(GetAvailableTotalBets, getRequest, new RequestExecutionParams(), null, "application/x-www-form-urlencoded")
                .ConfigureAwait(false);
        }

        #endregion

        #region Bonus Actions

        /// <summary>
        /// Sends the restore-ignored action with choice 0 and bonus id 0.
        /// </summary>
        public Task<NreBonusGameResponse> IgnoreBonus(int gameSubTypeId)
        {
            return ProcessBonusAction(BonusAction.CancelBonusRestore, gameSubTypeId, 0, 0);
        }

        /// <summary>
        /// Sends the start action with the given choice and bonus id 0.
        /// </summary>
        public Task<NreBonusGameResponse> StartBonusGame(int gameSubTypeId, int userChoice = 0)
        {
            return ProcessBonusAction(BonusAction.BonusGameStart, gameSubTypeId, userChoice, 0);
        }

        /// <summary>
        /// Sends one choice for bonusId, passing the cheat and addInfo through to
        /// ProcessBonusAction.
        /// </summary>
        public Task<NreBonusGameResponse> BonusChoose(int gameSubTypeId, int userChoice, long bonusId,
            BonusCheat cheatType, string cheatValue = null, string addInfo = null)
        {
            return ProcessBonusAction(BonusAction.BonusGameChoose, gameSubTypeId, userChoice, bonusId, cheatType,
                cheatValue, addInfo);
        }

        /// <summary>
        /// Shared path for the three bonus methods: it maps the action to its server string, fills
        /// the request, optionally adds params and a cheat wrapper, then posts to ProcessBetRpc.
        /// </summary>
        private async Task<NreBonusGameResponse> ProcessBonusAction(BonusAction action, int gameSubTypeId,
            int userChoice, long bonusId,
            BonusCheat cheatType = BonusCheat.None,
            string cheatValue = null, string addInfo = null)
        {
            // Throws NotSupportedException for an action with no mapping, before any request is
            // built.
            string bonusAction = GetBonusActionConstant(action);
            var dto = new NreBonusGameActionRequestObject
            {
                gameSubTypeId = gameSubTypeId,
                choose = userChoice,
                bonusUniqueId = bonusId,
                serviceInfo = _serviceInfo,
                protocolVersion = _gameProtocolVersion,
                originId = _originId
            };

            // A null or empty addInfo leaves additionalParams at its default of null.
            if (!string.IsNullOrEmpty(addInfo))
            {
                dto.additionalParams = addInfo;
            }

            // Only WinBonusRound and LoseBonusRound map to constants; any other BonusCheat, None
            // included, sends the plain request and ignores cheatValue.
            var cheat = GetCheatConstant(cheatType);
            if (cheat != null)
            {
                dto = new NreBonusGameActionWithCheatRequestObject(dto, cheat, cheatValue);
            }

            Func<object> getRequest = () =>
                new UniformRequest()
                    .WithField("client_request", JsonConvert.SerializeObject(dto))
                    .WithField("action", bonusAction)
                    .Fields;

            return await _requestConveyor.MakeRequest<NreBonusGameResponse>(ProcessBetRpc, getRequest, new RequestExecutionParams(), null,
                "application/x-www-form-urlencoded").ConfigureAwait(false);
        }

        #endregion

        /// <summary>
        /// Flattens a lines config into the cheat string format; a null input gives null.
        /// </summary>
        private static string GetCheatValue(int[][] linesConfig)
        {
            if (linesConfig == null)
            {
                return null;
            }

            // A single value becomes just that number, so {{7}} gives "7".
            if (linesConfig.Length == 1 && linesConfig[0].Length == 1)
            {
                return linesConfig[0][0].ToString();
            }

            // A single pair is comma-joined, so {{2,4}} gives "2,4".
            if (linesConfig.Length == 1 && linesConfig[0].Length == 2)
            {
                return string.Join(",", linesConfig[0]);
            }

            // Any other shape braces each row and joins the rows with semicolons: {{1,2},{3}}
            // gives "{1,2};{3}", and {{1,2,3}} gives "{1,2,3}".
            return string.Join(";", linesConfig.Select(arr => "{" + string.Join(",", arr) + "}"));
        }

        /// <summary>
        /// Maps a spin cheat to its server constant; a value with no case, such as None, returns
        /// null, which callers treat as no cheat.
        /// </summary>
        private static string GetCheatConstant(SpinCheat cheat)
        {
            switch (cheat)
            {
                case SpinCheat.RandomFreeSpins:
                    return "CHEAT_RANDOM_FREE_SPINS";
                case SpinCheat.Scatter:
                    return "CHEAT_SCATTER";
                case SpinCheat.Config:
                    return "CHEAT_CONFIG";
                case SpinCheat.FreeSpins:
                    return "CHEAT_FREE_SPINS";
                case SpinCheat.DecreaseFreeSpinsCount:
                    return "DECREASE_FREE_SPINS_COUNT";
                case SpinCheat.Bonus:
                    return "CHEAT_BONUS";
                case SpinCheat.SurpiseBonus:
                    return "SURPRISE_BONUS";
                case SpinCheat.WinBonusRound:
                    return "CHEAT_WIN_BONUS_ROUND";
                case SpinCheat.LoseBonusRound:
                    return "CHEAT_LOSE_BONUS_ROUND";
                case SpinCheat.CollectProgressive:
                    return "CHEAT_COLLECT_PROGRESSIVE";
                case SpinCheat.PrizePool:
                    return "CHEAT_SET_PROGRESSIVE_PRIZE_POOL";
                case SpinCheat.JackpotWin:
                    // The two jackpot cheats are read from AppResources instead of literals.
                    return AppResources.JackpotCheat_WinJackpot;
                case SpinCheat.JackpotStopOnWheel:
                    return AppResources.JackpotCheat_StopOnWheel;
                case SpinCheat.ComplexCheat:
                    return "COMPLEX_CHEAT";
            }
            return null;
        }

        /// <summary>
        /// Only the two bonus-round cheats map; every other value returns null.
        /// </summary>
        private static string GetCheatConstant(BonusCheat cheat)
        {
            switch (cheat)
            {
                case BonusCheat.WinBonusRound:
                    return "CHEAT_WIN_BONUS_ROUND";
                case BonusCheat.LoseBonusRound:
                    return "CHEAT_LOSE_BONUS_ROUND";
            }
            return null;
        }

        /// <summary>
        /// Unlike the cheat mappings, an unmapped action throws instead of returning null.
        /// </summary>
        private static string GetBonusActionConstant(BonusAction action)
        {
            switch (action)
            {
                case BonusAction.BonusGameStart:
                    return "START_BONUS_GAME";
                case BonusAction.BonusGameChoose:
                    return "BONUS_ACTION_PROCESS";
                case BonusAction.CancelBonusRestore:
                    return "BONUS_GAME_RESTORE_IGNORED";
            }
            throw new NotSupportedException();
        }

        /// <summary>
        /// Applies to requests built after this call; dtos already filled keep their old value.
        /// </summary>
        public void SetGameProtocolVersion(string version)
        {
            _gameProtocolVersion = version;
        }

        /// <summary>
        /// Used by later requests that carry originId; the total-bets request types have no such
        /// field.
        /// </summary>
        public void SetOriginId(string originId)
        {
            _originId = originId;
        }

        /// <summary>
        /// Stores the service info object itself; later requests reference it, so changes made to
        /// it before serialization are sent.
        /// </summary>
        public void SetMachineSessionGuid(NreServiceInfo serviceInfo)
        {
            _serviceInfo = serviceInfo;
        }

        /// <summary>
        /// Fetches url with GET outside the conveyor and parses the body as T; no protocol, origin
        /// or service info is added, and the call cannot be cancelled.
        /// </summary>
        public async Task<T> GetResponseAsync<T>(string url) where T : IGameResponse
        {
            var httpRequest = new HttpRequest(Core.Http.HttpMethod.GET, url, null, RequestPlacement.Body, null, "application/x-www-form-urlencoded", true);
            var response = await _httpService.GetStringResponse(httpRequest, CancellationToken.None, c =>
            {
                // Turns off caching by setting no-cache and no-store on the client's default
                // headers.
                c.DefaultRequestHeaders.CacheControl = new CacheControlHeaderValue
                {
                    NoCache = true,
                    NoStore = true
                };
            }).ConfigureAwait(false);
            // Types that carry JsonConverter attributes, such as NreFeaturesTrigger, still go
            // through those converters here.
            return JsonConvert.DeserializeObject<T>(response.GetResult());
        }
    }
}
