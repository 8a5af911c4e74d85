/*
 * Calls the legacy bonus backend and the invite-friends service for the current player. Each
 * public method builds a request factory that reads the user and session IDs from the game session
 * every time it runs. It passes that factory to the shared request conveyor together with a
 * prebuilt RpcAddress and awaits the typed result. The constructor builds three communicators from
 * configuration keys and binds every endpoint once, so the methods only choose an address and a
 * payload. Spin and collect methods for different bonuses share one endpoint and differ only in
 * the bonusType field they send.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using ApiCommunication.API.Infra.Communicators;
using ApiCommunication.API.Infra.Conveyor;
using ApiCommunication.Network;
using Core.Http;
using SYDENOR.Common.Dal.Model.UniformRequest;
using SYDENOR.Common.Env;
using BRITEVEX.Bonuses.API.Contracts;
using BRITEVEX.Bonuses.API.Models;
using BRITEVEX.Bonuses.API.Models.DiceBonus;
using BRITEVEX.Bonuses.API.Models.InviteFriends;
using BRITEVEX.Bonuses.API.Models.MegaBonus;
using BRITEVEX.Bonuses.API.Models.Settings;
using BRITEVEX.Bonuses.API.Models.SpecialBonus;
using BRITEVEX.Bonuses.API.Models.TimeBonus;
using BRITEVEX.Contracts.Api;
using BRITEVEX.Contracts.Session;
using XLog;
using BRITEVEX.Bonuses.API.Models.LottoBonus;

namespace BRITEVEX.Bonuses.API
{
    public class BonusApi : IStarDiceBonusApi, IInviteFriendsApi, ILottoBonusApi, IBonusService, IMegaBonusApi, IBonusSettingsApi, ISpecialBonusApi
    {
        /// <summary>
        /// Endpoint addresses bound once in the constructor. _spinBonusRpc serves both dice and
        /// lotto spins, and _collectBonusRpc serves dice, lotto, mega and special collects. The
        /// server tells these apart by the bonusType field in the payload.
        /// </summary>
        private readonly RpcAddress _collectBonusRpc;
        private readonly RpcAddress _spinMegaBonusRpc;
        private readonly RpcAddress _getMegaBonusRpc;
        private readonly RpcAddress _specialBonusRpc;
        private readonly RpcAddress _spinBonusRpc;
        private readonly RpcAddress _needRecoverRpc;
        private readonly RpcAddress _getBonusSettingsRpc;
        private readonly RpcAddress _getInvitedFriendsRpc;
        private readonly RpcAddress _inviteFriendRpc;
        private readonly RpcAddress _infoRpc;

        /// <summary>
        /// Supplies UserId, SessionId and UserSnId, which every request factory reads at the time
        /// it builds the request.
        /// </summary>
        private readonly IGameSession _gameSession;
        private readonly IDeviceInfo _deviceInfo;
        private readonly IRequestConveyor _requestConveyor;

        /// <summary>
        /// Fixed at Legacy whatever the constructor was given.
        /// </summary>
        public BonusesServiceType ServiceType { get { return BonusesServiceType.Legacy; } }

        public BonusApi(IGameSession gameSession, IDeviceInfo deviceInfo,
            IRequestConveyor requestConveyor, IServerCommunicatorBuilder serverCommunicatorBuilder)
        {
            _gameSession = gameSession;
            _deviceInfo = deviceInfo;
            _requestConveyor = requestConveyor;

            // The info endpoint goes through a Simple communicator, while the legacy commands use
            // a ClientApi one. Both base paths come from configuration keys.
            IServerCommunicator infoCommunicator = serverCommunicatorBuilder.Build("stage_data:time_bonuses_server_path", ServerCommunicatorType.Simple);
            IServerCommunicator legacyCommunicator = serverCommunicatorBuilder.Build("stage_data:bonus_legacy_path", ServerCommunicatorType.ClientApi);

            // All legacy commands use RequestPlacement.In except getBonusSettings.do, which uses
            // Out like the info endpoint.
            _spinMegaBonusRpc = new RpcAddress(legacyCommunicator, "spinMegaBonus.do", RequestPlacement.In);
            _getMegaBonusRpc = new RpcAddress(legacyCommunicator, "getMegaBonusValues.do", RequestPlacement.In);
            _specialBonusRpc = new RpcAddress(legacyCommunicator, "checkForHourlyBonus.do", RequestPlacement.In);
            _spinBonusRpc = new RpcAddress(legacyCommunicator, "spinBonus.do", RequestPlacement.In);
            _needRecoverRpc = new RpcAddress(legacyCommunicator, "needRecover.do", RequestPlacement.In);
            _getBonusSettingsRpc = new RpcAddress(legacyCommunicator, "getBonusSettings.do", RequestPlacement.Out);
            _collectBonusRpc = new RpcAddress(legacyCommunicator, "collectBonus.do", RequestPlacement.In);

            // The info address turns caching off and marks non-success status codes as expected,
            // unlike every other address here.
            _infoRpc = new RpcAddress(infoCommunicator, "info", RequestPlacement.Out)
                .WithNoCache()
                .WithExpectNonSuccessStatusCode();

            // Invite-friends endpoints sit on a third communicator, and their paths carry the full
            // service prefix, while the legacy commands are bare command names.
            var invitedFriendsCommunicator = serverCommunicatorBuilder.Build("stage_data:invite_friends_bonus", ServerCommunicatorType.ClientApi);

            _getInvitedFriendsRpc = new RpcAddress(invitedFriendsCommunicator, "invite-friends-bonus/client-api/getInvitedFriends.do", RequestPlacement.In);
            _inviteFriendRpc = new RpcAddress(invitedFriendsCommunicator, "invite-friends-bonus/client-api/inviteFriends.do", RequestPlacement.In);
        }

        /// <summary>
        /// Sends spinBonus.do with the StarDice bonus type. The user ID goes out in both underscore
        /// and camelCase forms, and the cmd field repeats the command name that the address already
        /// carries.
        /// </summary>
        public async Task<SpinStarDiceBonusResponse> SpinDiceBonus()
        {
            // Kept as a Func so the payload is built only when the conveyor asks for it, reading
            // the session values current at that moment.
            Func<object> request = () => new UniformRequest()
                .WithUserIdUnderscore(_gameSession.UserId)
                .WithUserIdCamelCase(_gameSession.UserId)
                .WithSessionIdUnderscore(_gameSession.SessionId)
                .WithField("bonusType", BonusTypeIdConverter.ToString(BonusTypeId.StarDice))
                .WithField("cmd", "spinBonus.do");

            var response = await _requestConveyor.MakeRequest<SpinStarDiceBonusResponse>(_spinBonusRpc,
                request, new RequestExecutionParams(true)).ConfigureAwait(false);
            return response;
        }

        /// <summary>
        /// Sends collectBonus.do for StarDice. It passes true to RequestExecutionParams, while the
        /// lotto, mega and special collects pass false.
        /// </summary>
        public async Task<CollectStarDiceBonusResponse> CollectDiceBonus()
        {
            Func<object> request = () => new UniformRequest()
                .WithUserIdUnderscore(_gameSession.UserId)
                .WithUserIdCamelCase(_gameSession.UserId)
                .WithSessionIdUnderscore(_gameSession.SessionId)
                .WithField("bonusType", BonusTypeIdConverter.ToString(BonusTypeId.StarDice))
                .WithField("cmd", "collectBonus.do");

            var response = await _requestConveyor.MakeRequest<CollectStarDiceBonusResponse>(_collectBonusRpc, request, new RequestExecutionParams(true)).ConfigureAwait(false);
            return response;
        }

        /// <summary>
        /// Lists invited friends through the invite-friends communicator and also sends the
        /// social-network user ID in camelCase form.
        /// </summary>
        public async Task<GetInvitedFriendsResponse> GetInvitedFriends()
        {
            Func<object> request = () => new UniformRequest()
                .WithUserSnIdCamelCase(_gameSession.UserSnId)
                .WithUserIdUnderscore(_gameSession.UserId)
                .WithUserIdCamelCase(_gameSession.UserId)
                .WithSessionIdUnderscore(_gameSession.SessionId)
                .WithField("cmd", "getInvitedFriends.do");
            var response = await _requestConveyor.MakeRequest<GetInvitedFriendsResponse>(_getInvitedFriendsRpc, request, new RequestExecutionParams(false)).ConfigureAwait(false);
            return response;
        }

        /// <summary>
        /// The friends array goes into friendsCredentials exactly as given. Here the social-network
        /// ID uses the underscore form, and platformId is the integer value of the device's
        /// ServerPlatformType enum.
        /// </summary>
        public async Task<InviteFriendsResponse> InviteFriends(string[] friends)
        {
            Func<object> request = () => new UniformRequest()
                .WithField("friendsCredentials", friends)
                .WithUserSnIdUnderscore(_gameSession.UserSnId)
                .WithUserIdUnderscore(_gameSession.UserId)
                .WithUserIdCamelCase(_gameSession.UserId)
                .WithSessionIdUnderscore(_gameSession.SessionId)
                .WithField("platformId", (int)_deviceInfo.ServerPlatformType)
                .WithField("cmd", "inviteFriends.do");
            var response = await _requestConveyor.MakeRequest<InviteFriendsResponse>(_inviteFriendRpc, request, new RequestExecutionParams(false)).ConfigureAwait(false);
            return response;
        }

        /// <summary>
        /// Uses the same spinBonus.do address as the dice spin. The caller picks the bonus type,
        /// which BonusTypeIdConverter turns into its wire string.
        /// </summary>
        public async Task<SpinLottoBonusResponse> SpinLottoBonus(BonusTypeId bonusType)
        {
            Func<object> request = () => new UniformRequest()
                .WithUserIdCamelCase(_gameSession.UserId)
                .WithSessionIdUnderscore(_gameSession.SessionId)
                .WithUserIdUnderscore(_gameSession.UserId)
                .WithField("bonusType", BonusTypeIdConverter.ToString(bonusType))
                .WithField("cmd", "spinBonus.do");

            var response = await _requestConveyor.MakeRequest<SpinLottoBonusResponse>(_spinBonusRpc,
                request, new RequestExecutionParams(true)).ConfigureAwait(false);
            return response;
        }

        /// <summary>
        /// Sends the same request as SpinLottoBonus, since there is no separate restore command.
        /// This await has no ConfigureAwait(false), so it resumes on the captured context.
        /// </summary>
        public async Task<SpinLottoBonusResponse> RestoreSpinLottoBonus(BonusTypeId bonusType)
        {
            return await SpinLottoBonus(bonusType);
        }

        public async Task<CollectLottoBonusResponse> CollectLottoHourlyBonus(BonusTypeId bonusType)
        {
            Func<object> request = () => new UniformRequest()
                .WithUserIdCamelCase(_gameSession.UserId)
                .WithSessionIdUnderscore(_gameSession.SessionId)
                .WithUserIdUnderscore(_gameSession.UserId)
                .WithField("bonusType", BonusTypeIdConverter.ToString(bonusType))
                .WithField("cmd", "collectBonus.do");

            var response = await _requestConveyor.MakeRequest<CollectLottoBonusResponse>(_collectBonusRpc,
                request, new RequestExecutionParams(false)).ConfigureAwait(false);
            return response;
        }

        /// <summary>
        /// Uses MakeRawRequest, so the caller gets an ApiResponse wrapper instead of the bare
        /// model. The like flag goes out as 1 or 0, and bonusId as a decimal string, so 42 is sent
        /// as "42".
        /// </summary>
        public async Task<ApiResponse<CollectMegaBonusResponse>> CollectMegaBonus(bool isPageLiked, long bonusId, BonusTypeId bonusType)
        {
            Func<object> request = () => new UniformRequest()
                .WithField("bonusType", BonusTypeIdConverter.ToString(bonusType))
                .WithUserIdCamelCase(_gameSession.UserId)
                .WithSessionIdUnderscore(_gameSession.SessionId)
                .WithUserIdUnderscore(_gameSession.UserId)
                .WithField("like", isPageLiked ? 1 : 0)
                .WithField("bonusID", bonusId.ToString())
                .WithField("cmd", "collectBonus.do");

            var response = await _requestConveyor.MakeRawRequest<CollectMegaBonusResponse>(
                _collectBonusRpc, request, new RequestExecutionParams(false)).ConfigureAwait(false);
            return response;
        }

        /// <summary>
        /// Raw request, like the other mega-bonus calls, so the caller sees the ApiResponse
        /// wrapper.
        /// </summary>
        public async Task<ApiResponse<SpinMegaBonusResponse>> SpinMegaBonus(BonusTypeId bonusType)
        {
            Func<object> request = () => new UniformRequest()
                .WithUserIdCamelCase(_gameSession.UserId)
                .WithSessionIdUnderscore(_gameSession.SessionId)
                .WithUserIdUnderscore(_gameSession.UserId)
                .WithField("bonusType", BonusTypeIdConverter.ToString(bonusType))
                .WithField("cmd", "spinMegaBonus.do");

            var response = await _requestConveyor.MakeRawRequest<SpinMegaBonusResponse>(_spinMegaBonusRpc,
                request, new RequestExecutionParams(true)).ConfigureAwait(false);
            return response;
        }

        /// <summary>
        /// Unlike most legacy calls, this payload has no cmd field; the endpoint is identified only
        /// by the address.
        /// </summary>
        public async Task<ApiResponse<MegaBonusValuesResponse>> GetMegaBonus(BonusTypeId bonusType)
        {
            Func<object> request = () => new UniformRequest()
                .WithUserIdCamelCase(_gameSession.UserId)
                .WithSessionIdUnderscore(_gameSession.SessionId)
                .WithUserIdUnderscore(_gameSession.UserId)
                .WithField("bonusType", BonusTypeIdConverter.ToString(bonusType));

            var response = await _requestConveyor.MakeRawRequest<MegaBonusValuesResponse>(_getMegaBonusRpc,
                request, new RequestExecutionParams(true)).ConfigureAwait(false);
            return response;
        }

        /// <summary>
        /// Sends only the identity fields, with no cmd field and no bonus type.
        /// </summary>
        public async Task<NeedRecoveryResponse> NeedRecover()
        {
            Func<object> request = () => new UniformRequest()
                .WithUserIdCamelCase(_gameSession.UserId)
                .WithSessionIdUnderscore(_gameSession.SessionId)
                .WithUserIdUnderscore(_gameSession.UserId);

            var response = await _requestConveyor.MakeRequest<NeedRecoveryResponse>(_needRecoverRpc,
                request, new RequestExecutionParams(true)).ConfigureAwait(false);
            return response;
        }

        /// <summary>
        /// Not async, so the conveyor's task is returned directly. It is the only call that sends
        /// the session ID in camelCase and omits the underscore forms.
        /// </summary>
        public Task<TimeBonusesInfoResponse> GetInfo()
        {
            Func<object> request = () => new UniformRequest()
                .WithUserIdCamelCase(_gameSession.UserId)
                .WithSessionIdCamelCase(_gameSession.SessionId);
            return _requestConveyor.MakeRequest<TimeBonusesInfoResponse>(_infoRpc, request, new RequestExecutionParams(true));
        }

        public async Task<GetBonusSettingsResponse> GetBonusSettings(params BonusTypeId[] bonusTypes)
        {
            // Joins the converted type names with commas. With no arguments the field is an empty
            // string, and with one type there is no comma.
            var bonusTypesStr = string.Join(",", bonusTypes.Select(BonusTypeIdConverter.ToString));
            Func<object> request = () => new UniformRequest()
                .WithSessionIdUnderscore(_gameSession.SessionId)
                .WithUserIdUnderscore(_gameSession.UserId)
                .WithUserIdCamelCase(_gameSession.UserId)
                .WithField("bonusTypes", bonusTypesStr);
            var legacy = await _requestConveyor.MakeRequest<GetBonusSettingsDto>(_getBonusSettingsRpc, request, new RequestExecutionParams(false)).ConfigureAwait(false);
            var response = new GetBonusSettingsResponse();
            // Walks the server's keyed entries and drops any key that maps to
            // BonusTypeId.Undefined or has a null result. The response therefore holds only
            // recognised bonus types that actually carry settings.
            foreach (var info in legacy)
            {
                var type = BonusTypeIdConverter.ToBonusTypeId(info.Key);
                if (type == BonusTypeId.Undefined)
                    continue;

                if (info.Value.result != null)
                    response[type] = info.Value.result;
            }

            return response;
        }

        /// <summary>
        /// Calls checkForHourlyBonus.do and also sends the social-network user ID in underscore
        /// form.
        /// </summary>
        public async Task<SpecialBonusInfo> GetSpecialBonus()
        {
            Func<object> request = () => new UniformRequest()
                .WithUserIdCamelCase(_gameSession.UserId)
                .WithSessionIdUnderscore(_gameSession.SessionId)
                .WithUserIdUnderscore(_gameSession.UserId)
                .WithUserSnIdUnderscore(_gameSession.UserSnId)
                .WithField("cmd", "checkForHourlyBonus.do");

            var response = await _requestConveyor.MakeRequest<SpecialBonusInfo>(_specialBonusRpc,
                request, new RequestExecutionParams(true)).ConfigureAwait(false);
            return response;
        }

        /// <summary>
        /// Collects through the shared collectBonus.do address with the SpecialBonus type.
        /// </summary>
        public async Task<CollectSpecialBonusResponse> CollectSpecialBonus()
        {
            Func<object> request = () => new UniformRequest()
                .WithUserIdCamelCase(_gameSession.UserId)
                .WithSessionIdUnderscore(_gameSession.SessionId)
                .WithUserIdUnderscore(_gameSession.UserId)
                .WithField("bonusType", BonusTypeIdConverter.ToString(BonusTypeId.SpecialBonus))
                .WithField("cmd", "collectBonus.do");

            var response = await _requestConveyor.MakeRequest<CollectSpecialBonusResponse>(_collectBonusRpc,
                request, new RequestExecutionParams(false)).ConfigureAwait(false);
            return response;
        }
    }
}
