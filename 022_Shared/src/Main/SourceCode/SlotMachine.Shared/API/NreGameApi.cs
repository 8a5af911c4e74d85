/*
 * Builds and sends the game-server calls for one slot game: starting a game, spins, the spin
 * mini-game, feature lists and bonus-round actions. Most calls fill a request object with the game
 * sub-type, the current session and an action string. They then wrap its JSON in a
 * ProcessBetActionRequest that MakeRequest from ApiBase sends to one of three RPC addresses. The
 * shared GameSession supplies the session and user ids, so it must hold a session before any call.
 * Bonus calls go through ProcessBonusAction, and a separate plain HTTP GET path fetches and parses
 * JSON from a URL.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Core.Http;
using Newtonsoft.Json;
using BRITEVEX.Shared.API.Infra;
using BRITEVEX.Shared.API.Infra.Communicators;
using BRITEVEX.Shared.API.Model.Game;
using BRITEVEX.Shared.API.Model.GameNRE;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.StateSaver;
using NreStartGameResponse = BRITEVEX.GameNRE.Model.NreStartGameResponse;
using NreSpinResponse = BRITEVEX.GameNRE.Model.NreSpinResponse;
using NreSpinMiniGameWinResponse = BRITEVEX.GameNRE.Model.NreSpinMiniGameWinResponse;
using NreBonusGameResponse = BRITEVEX.GameNRE.Model.NreBonusGameResponse;

namespace BRITEVEX.Shared.API
{
    public class NreGameApi : ApiBase
    {
        /// <summary>
        /// Read on every call, both when the inner request object is built and again when the outer
        /// request delegate runs.
        /// </summary>
        private readonly GameSession _gameSession;

        /// <summary>
        /// Used only by StartGame; the spin, mini-game and bonus calls all share ProcessBetRpc
        /// instead.
        /// </summary>
        private static readonly RpcAddress StartGameRpc = new RpcAddress(ServerCommunicator.Main, "json/plugin/startGame");
        private static readonly RpcAddress ProcessBetRpc = new RpcAddress(ServerCommunicator.Main, "json/plugin/processBetAction");
        private static readonly RpcAddress AvailableGameFeaturesRpc = new RpcAddress(ServerCommunicator.Main, "json/plugin/availableGameFeatures");

        public NreGameApi(ApiRequestManager apiRequestManager, GameSession gameSession) : base(apiRequestManager)
        {
            _gameSession = gameSession;
        }

        #region BASE 

        /// <summary>
        /// The gameTypeId argument is sent as gameSubTypeId, while the gameTypeId field itself is
        /// sent as 0, as in every other call here.
        /// </summary>
        public async Task<NreStartGameResponse> StartGame(int gameTypeId, long contestId)
        {
            var dto = new NreStartGameRequestObject()
            {
                gameTypeId = 0,
                gameSubTypeId = gameTypeId,
                contestInstanceID = contestId,
                sessionInfo = new SessionInfo(_gameSession.Session),
                cmd = "startGame"
            };

            // Passed to MakeRequest as a delegate, so the JSON serialization and the session and
            // user id reads happen when MakeRequest invokes it. The SessionInfo inside dto was
            // already captured when the method began.
            object GetRequest() => new ProcessBetActionRequest()
            {
                client_request = JsonConvert.SerializeObject(dto),
                session_id = _gameSession.Session.SessionId,
                user_id = _gameSession.Session.UserId
            };

            return await MakeRequest<NreStartGameResponse>(StartGameRpc, GetRequest).ConfigureAwait(false);
        }     
        
        /// <summary>
        /// Sends a fixed contestInstanceID of -1 and null bonus fields. The cheat and choose values
        /// are forwarded as given, with the default choose being 1.
        /// </summary>
        public async Task<NreSpinMiniGameWinResponse> GetSpinMiniGameWin(int gameSubTypeId, SpinCheat cheat= SpinCheat.None, int choose = 1)
        {
            var dto = new NreGetSpinMiniGameWinRequestObject()
            {
                gameTypeId = 0,
                gameSubTypeId = gameSubTypeId,
                sessionInfo = new SessionInfo(_gameSession.Session),
                action = "GET_SPIN_MINI_GAME_WIN",
                cheat = GetCheatConstant(cheat),
                contestInstanceID = -1,
                choose = choose,
                bonusUniqueId = null,
                additionalParams = null
            };

            object GetRequest() => new ProcessBetActionRequest()
            {
                client_request = JsonConvert.SerializeObject(dto),
                session_id = _gameSession.Session.SessionId,
                user_id = _gameSession.Session.UserId,
                action = "GET_SPIN_MINI_GAME_WIN"
            };

            return await MakeRequest<NreSpinMiniGameWinResponse>(ProcessBetRpc, GetRequest).ConfigureAwait(false);
        }

        /// <summary>
        /// The bet fields are forwarded unchanged with no checks, and totalBet is taken as given
        /// rather than computed from betValue, multiplier and lines. The cheat lines, when present,
        /// are flattened into the string form made by GetCheatValue.
        /// </summary>
        public async Task<NreSpinResponse> Spin(int gameSubTypeId, int betId, double betValue, int betMultiplierId, int betMultiplierValue, 
            int linesCount, double totalBet, SpinCheat cheat = SpinCheat.None, int[][] cheatLinesConfig = null)
        {
            var dto = new NreSpinRequestObject()
            {
                gameTypeId = 0,
                gameSubTypeId = gameSubTypeId,
                sessionInfo = new SessionInfo(_gameSession.Session),
                action = "SPIN",

                betId = betId,
                betMultiplierId = betMultiplierId,
                betValue = betValue,
                betMultiplierValue = betMultiplierValue,
                totalBet = totalBet,                
                cheat = GetCheatConstant(cheat),
                cheatValue = GetCheatValue(cheatLinesConfig),
                linesCount = linesCount
            };

            object GetRequest() => new ProcessBetActionRequest()
            {
                client_request = JsonConvert.SerializeObject(dto),
                session_id = _gameSession.Session.SessionId,
                user_id = _gameSession.Session.UserId,
                action = "SPIN"
            };

            return await MakeRequest<NreSpinResponse>(ProcessBetRpc, GetRequest).ConfigureAwait(false);
        }

        /// <summary>
        /// Encodes a cheat reel layout as a string. Null gives null, and a single one-element row
        /// gives the bare number, for example [[7]] gives "7". Otherwise each row is braced and the
        /// rows are joined by semicolons, so [[1,2],[3]] gives "{1,2};{3}".
        /// </summary>
        private string GetCheatValue(int[][] linesConfig)
        {
            if (linesConfig == null)
            {
                return null;
            }

            if (linesConfig.Length == 1 && linesConfig[0].Length == 1)
            {
                return linesConfig[0][0].ToString();
            }
            // The format string's doubled braces produce literal braces around each comma-joined
            // row.
            return string.Join(";", linesConfig.Select(arr => string.Format("{{{0}}}", string.Join(",", arr))));
        }

        /// <summary>
        /// SpinCheat.None, and any value not listed, maps to null, which the request carries as no
        /// cheat.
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
                case SpinCheat.Bonus:
                    return "CHEAT_BONUS";
                case SpinCheat.SurpiseBonus:
                    return "SURPRISE_BONUS";
                default:
                    return null;
            }
        }

        /// <summary>
        /// Only WinBonusRound has a server string; None and all other values give null.
        /// </summary>
        private static string GetCheatConstant(BonusCheat cheat)
        {
            switch (cheat)
            {
                case BonusCheat.WinBonusRound:
                    return "CHEAT_WIN_BONUS_ROUND";
                default:
                    return null;
            }
        }

        /// <summary>
        /// Unlike the cheat mappers, an unlisted action throws NotSupportedException.
        /// ProcessBonusAction calls this before building anything, so the request is never sent.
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
                default: throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Sends no action string and only the base request fields, to the separate
        /// availableGameFeatures address.
        /// </summary>
        public async Task<BRITEVEX.GameNRE.Model.NreGameFeaturesInfo> UpdateMachineFeatures(int gameSubTypeId)
        {
            var dto = new NreRequestObject()
            {
                gameTypeId = 0,
                gameSubTypeId = gameSubTypeId,
                sessionInfo = new SessionInfo(_gameSession.Session)
            };

            object GetRequest() => new ProcessBetActionRequest()
            {
                client_request = JsonConvert.SerializeObject(dto),
                session_id = _gameSession.Session.SessionId,
                user_id = _gameSession.Session.UserId
            };

            return await MakeRequest<BRITEVEX.GameNRE.Model.NreGameFeaturesInfo>(AvailableGameFeaturesRpc, GetRequest).ConfigureAwait(false);
        }

        #endregion

        /// <summary>
        /// One static client is reused by all instances for the GET path below.
        /// </summary>
        private static readonly System.Net.Http.HttpClient SharedHttpClient = new System.Net.Http.HttpClient();

        /// <summary>
        /// Bypasses MakeRequest and the session entirely. It sends a plain GET to the given URL and
        /// deserializes the body into T.
        /// </summary>
        public async Task<T> GetResponseAsync<T>(string url) where T : BRITEVEX.GameNRE.Model.IGameResponse
        {
            using (var request = new System.Net.Http.HttpRequestMessage(System.Net.Http.HttpMethod.Get, url))
            {
                // Marks the request no-cache and no-store so caches do not answer in place of a
                // fresh response.
                request.Headers.CacheControl = new System.Net.Http.Headers.CacheControlHeaderValue { NoCache = true, NoStore = true };
                using (var response = await SharedHttpClient.SendAsync(request).ConfigureAwait(false))
                {
                    // A non-success status throws HttpRequestException here, before the body is
                    // read.
                    response.EnsureSuccessStatusCode();
                    var body = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    return JsonConvert.DeserializeObject<T>(body);
                }
            }
        }

        #region BONUS

        /// <summary>
        /// Sends the restore-ignored action with choice 0 and bonus id 0.
        /// </summary>
        public Task<NreBonusGameResponse> IgnoreBonus(int gameSubTypeId)
        {
            return ProcessBonusAction(BonusAction.CancelBonusRestore, gameSubTypeId, 0, 0);
        }

        /// <summary>
        /// Unlike the other bonus calls, this sends a flat request with the game id directly to
        /// GameApi.GameRpc, with no serialized inner object.
        /// </summary>
        public async Task<NreBonusGameResponse> DropReplayBonus(int gameSubTypeId)
        {
            object GetRequest() => new DropReplayBonusGameRequest()
            {
                session_id = _gameSession.Session.SessionId,
                user_id = _gameSession.Session.UserId,
                game_id = gameSubTypeId
            };

            return await MakeRequest<NreBonusGameResponse>(GameApi.GameRpc, GetRequest).ConfigureAwait(false);
        }

        /// <summary>
        /// Starts the bonus with bonus id 0, since no bonus id is known yet at that point.
        /// </summary>
        public Task<NreBonusGameResponse> StartBonusGame(int gameSubTypeId, int userChoice = 0)
        {
            return ProcessBonusAction(BonusAction.BonusGameStart, gameSubTypeId, userChoice, 0);
        }

        public Task<NreBonusGameResponse> BonusChoose(int gameSubTypeId, int userChoice, long bonusId, BonusCheat cheat = BonusCheat.None, string addInfo = null)
        {
            return ProcessBonusAction(BonusAction.BonusGameChoose, gameSubTypeId, userChoice, bonusId, cheat, addInfo);
        }

        /// <summary>
        /// The mapped action string goes into both the inner dto and the outer request, so both
        /// carry the same action.
        /// </summary>
        private async Task<NreBonusGameResponse> ProcessBonusAction(BonusAction action, int gameSubTypeId, int userChoice, long bonusId, BonusCheat cheat = BonusCheat.None, string addInfo = null)
        {
            var bonusAction = GetBonusActionConstant(action);
            var dto = new NreBonusGameActionRequestObject()
            {
                gameTypeId = 0,
                gameSubTypeId = gameSubTypeId,
                sessionInfo = new SessionInfo(_gameSession.Session),
                action = bonusAction,
                cheat = GetCheatConstant(cheat),
                choose = userChoice,
                bonusUniqueId = bonusId
            };

            // additionalParams is set only for a non-empty addInfo; null or "" leaves it as the
            // initializer left it.
            if (!string.IsNullOrEmpty(addInfo))
                dto.additionalParams = addInfo;

            object GetRequest() => new ProcessBetActionRequest()
            {
                client_request = JsonConvert.SerializeObject(dto),
                session_id = _gameSession.Session.SessionId,
                user_id = _gameSession.Session.UserId,
                action = bonusAction
            };

            return await MakeRequest<NreBonusGameResponse>(ProcessBetRpc, GetRequest).ConfigureAwait(false);
        }

        #endregion
    }
}
