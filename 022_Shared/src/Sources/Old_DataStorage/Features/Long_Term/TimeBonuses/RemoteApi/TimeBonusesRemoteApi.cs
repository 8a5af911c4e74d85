/*
 * Sends the time bonus HTTP calls through a request conveyor to one server communicator, built
 * from the "stage_data:time_bonuses_server_path" key. Every request body is a UniformRequest
 * carrying the current session's user and session ids. The body is built inside a Func, so the ids
 * are read each time that delegate runs, not when the method is called. Info and dice info reuse
 * RPC addresses fixed in the constructor; settings and bonus actions build an address per call
 * from TimeBonusesTypeConverter.GetName plus a suffix. Reads are browser-placed no-cache GETs that
 * expect non-success status codes; actions are native POSTs without those options.
 */
using System.Threading.Tasks;
using ApiCommunication.API.Infra.Communicators;
using ApiCommunication.API.Infra.Conveyor;
using ApiCommunication.Network;
using Core;
using Core.Http;
using SYDENOR.Common.Dal.Model.UniformRequest;
using BRITEVEX.Bonuses.API.Models;
using BRITEVEX.Contracts.Api;
using BRITEVEX.Contracts.Session;
using BRITEVEX.TimeBonuses.RemoteApi.Dto.GetInfo;
using BRITEVEX.TimeBonuses.RemoteApi.Dto.LottoBonus.Settings;
using BRITEVEX.TimeBonuses.RemoteApi.Dto.LottoBonus.Shuffle;
using BRITEVEX.TimeBonuses.RemoteApi.Dto.MegaBonus.Settings;
using BRITEVEX.TimeBonuses.RemoteApi.Dto.MegaBonus.Spin;
using BRITEVEX.TimeBonuses.RemoteApi.Dto.SpecialBonus.Claim;
using BRITEVEX.TimeBonuses.RemoteApi.Dto.SpecialBonus.Settings;
using BRITEVEX.TimeBonuses.RemoteApi.Dto.StarDice.Info;
using BRITEVEX.TimeBonuses.RemoteApi.Dto.StarDice.Roll;
using BRITEVEX.TimeBonuses.RemoteApi.Dto.StarDice.Settings;
using BRITEVEX.TimeBonuses.RemoteApi.Contracts;

namespace BRITEVEX.TimeBonuses.RemoteApi
{
    public class TimeBonusesRemoteApi : ITimeBonusesRemoteApi
    {
        private readonly IGameSession _gameSession;
        private readonly IRequestConveyor _requestConveyor;
        private readonly RpcAddress _infoRpc;
        private readonly RpcAddress _diceBonusInfoRpc;
        /// <summary>
        /// Built once in the constructor and shared by the two fixed addresses and every per-call
        /// address, so all endpoints resolve against the same server path key.
        /// </summary>
        private readonly IServerCommunicator _timeBonusCommunicator;

        public TimeBonusesRemoteApi(IGameSession gameSession, IRequestConveyor requestConveyor, IServerCommunicatorBuilder serverCommunicatorBuilder)
        {
            _gameSession = gameSession;
            _requestConveyor = requestConveyor;
            _timeBonusCommunicator = serverCommunicatorBuilder.Build(
                "stage_data:time_bonuses_server_path",
                ServerCommunicatorType.Simple);
            // Both read addresses are created once and reused on every GetInfo and GetDiceInfo
            // call. Of the two paths, only the dice path starts with a slash.
            _infoRpc = new RpcAddress(_timeBonusCommunicator, "info", RequestPlacement.Browser, HttpMethod.Get).WithNoCache().WithExpectNonSuccessStatusCode();
            _diceBonusInfoRpc = new RpcAddress(_timeBonusCommunicator, "/star-dice-bonus/info", RequestPlacement.Browser, HttpMethod.Get).WithNoCache().WithExpectNonSuccessStatusCode();
        }

        public Task<TimeBonusesInfoResponseDto> GetInfo()
        {
            var requestBodyFunc = new System.Func<object>(() => new UniformRequest()
                                                                    .WithUserIdCamelCase(_gameSession.UserId)
                                                                    .WithSessionIdCamelCase(_gameSession.SessionId));

            // Every conveyor call in this class passes the same RequestExecutionParams(true), a
            // null fourth argument and the form-urlencoded content type.
            return _requestConveyor.MakeRequest<TimeBonusesInfoResponseDto>(_infoRpc, requestBodyFunc, new RequestExecutionParams(true), null, "application/x-www-form-urlencoded");
        }

        public Task<StarDiceBonusInfoDto> GetDiceInfo()
        {
            var requestBodyFunc = new System.Func<object>(() => new UniformRequest()
                                                                    .WithUserIdCamelCase(_gameSession.UserId)
                                                                    .WithSessionIdCamelCase(_gameSession.SessionId));

            return _requestConveyor.MakeRequest<StarDiceBonusInfoDto>(_diceBonusInfoRpc, requestBodyFunc, new RequestExecutionParams(true), null, "application/x-www-form-urlencoded");
        }

        /// <summary>
        /// The caller picks T to match the bonus type. TimeBonusesService maps SpecialBonus to
        /// SpecialBonusSettingsDto, MegaBonus and GoldenSpin to MegaBonusSettingsDto, and so on.
        /// </summary>
        public Task<T> GetSettings<T>(BonusTypeId bonusTypeId, int configurationId) where T: class
        {
            System.Func<object> requestBodyFunc;
            // The value -1 means "no configuration". With configurationId 7 the body carries
            // bonusTypeId and configurationId 7; with -1 it carries only bonusTypeId. Any other
            // value, including 0 or other negatives, is sent as given.
            if (configurationId != -1)
            {
                requestBodyFunc = new System.Func<object>(() => new UniformRequest()
                                                                           .WithUserIdCamelCase(_gameSession.UserId)
                                                                           .WithSessionIdCamelCase(_gameSession.SessionId)
                                                                           .WithField("bonusTypeId", (int)bonusTypeId)
                                                                           .WithField("configurationId", configurationId));
            }
            else
            {
                requestBodyFunc = new System.Func<object>(() => new UniformRequest()
                    .WithUserIdCamelCase(_gameSession.UserId)
                    .WithSessionIdCamelCase(_gameSession.SessionId)
                    .WithField("bonusTypeId", (int)bonusTypeId));
            }

            // The path is built per call from the converter's name for the bonus type. Unlike the
            // info reads, a new RpcAddress is created on every settings request, with the same
            // GET, browser and no-cache options.
            var rpcMethod = TimeBonusesTypeConverter.GetName(bonusTypeId) + "/settings";
            var rpc = new RpcAddress(_timeBonusCommunicator, rpcMethod, RequestPlacement.Browser, HttpMethod.Get).WithNoCache().WithExpectNonSuccessStatusCode();
            return _requestConveyor.MakeRequest<T>(rpc, requestBodyFunc, new RequestExecutionParams(true), null, "application/x-www-form-urlencoded");
        }

        /// <summary>
        /// The four action methods differ only in the suffix appended to the bonus type name and
        /// the response type they request. The bonus id is sent as an int in the body.
        /// </summary>
        public async Task<ClaimSpecialBonusDto> ClaimSpecialBonus(BonusTypeId bonusTypeId)
        {
            var rpcMethod = TimeBonusesTypeConverter.GetName(bonusTypeId) + "/claim";
            return await ProcessBonus<ClaimSpecialBonusDto>(rpcMethod, (int)bonusTypeId);
        }

        public async Task<MegaBonusSpinDto> SpinMegaBonus(BonusTypeId bonusTypeId)
        {
            var rpcMethod = TimeBonusesTypeConverter.GetName(bonusTypeId) + "/spin";
            return await ProcessBonus<MegaBonusSpinDto>(rpcMethod, (int)bonusTypeId);
        }

        public async Task<LottoBonusShuffleDto> ShuffleLottoBonus(BonusTypeId bonusTypeId)
        {
            var rpcMethod = TimeBonusesTypeConverter.GetName(bonusTypeId) + "/shuffle";
            return await ProcessBonus<LottoBonusShuffleDto>(rpcMethod, (int)bonusTypeId);
        }

        public async Task<StarDiceBonusRollDto> RollStarDiceBonus(BonusTypeId bonusTypeId)
        {
            var rpcMethod = TimeBonusesTypeConverter.GetName(bonusTypeId) + "/roll";
            return await ProcessBonus<StarDiceBonusRollDto>(rpcMethod, (int)bonusTypeId);
        }

        /// <summary>
        /// Actions go out as native-placed POSTs built per call, without the no-cache and
        /// expect-non-success options that the reads add.
        /// </summary>
        private Task<T> ProcessBonus<T>(string rpcMethod, int bonusTypeId) where T: class
        {
            var requestBodyFunc = new System.Func<object>(() => new UniformRequest()
                                                                    .WithUserIdCamelCase(_gameSession.UserId)
                                                                    .WithSessionIdCamelCase(_gameSession.SessionId)
                                                                    .WithField("bonusTypeId", bonusTypeId));

            var rpc = new RpcAddress(_timeBonusCommunicator, rpcMethod, RequestPlacement.Native, HttpMethod.Post);
            return _requestConveyor.MakeRequest<T>(rpc, requestBodyFunc, new RequestExecutionParams(true), null, "application/x-www-form-urlencoded");
        }
    }
}
