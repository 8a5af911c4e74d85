/*
 * Wraps the bonus service's remote calls for the current user. Each public method hands the
 * inherited MakeRequest an RpcAddress, a lambda that builds the request object and a boolean flag,
 * and returns the typed reply. The lambdas read the user and session ids from the shared
 * _gameSession when MakeRequest invokes them, so requests carry whatever session is current then.
 * Bonus kinds cross the wire as string keys: GetBonusTypeStr converts outgoing values and
 * GetBonusType converts incoming ones. GetBonusSettings is the only method that reshapes a reply,
 * re-keying the server's map by enum instead of string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BRITEVEX.Shared.API.Config;
using BRITEVEX.Shared.API.Infra;
using BRITEVEX.Shared.API.Infra.Communicators;
using BRITEVEX.Shared.API.Model.Infra;
using BRITEVEX.Shared.API.Model.LuckySpin;
using BRITEVEX.Shared.Common.Model;

namespace BRITEVEX.Shared.API.Bonus
{
    /// <summary>
    /// One instance serves all three bonus interfaces, and they share the same session and request
    /// manager.
    /// </summary>
    public class BonusApi : ApiBase, IMegaBonusApi, ILottoBonusApi, ILuckySpinBonusApi
    {
        /// <summary>
        /// Each request reads this session's ids, so this object depends on the session object
        /// rather than on a fixed copy of its ids.
        /// </summary>
        private readonly GameSession _gameSession;

        /// <summary>
        /// These are the wire strings for bonus kinds. GetBonusTypeStr and GetBonusType must map
        /// them identically, or a type sent in GetBonusSettings will not map back from the reply.
        /// </summary>
        private const string MegaBonusKey = "MEGA_BONUS";
        private const string SpecialBonusKey = "SPECIAL_BONUS";
        private const string RespinMegaBonusKey = "RESPIN_MEGABONUS";
        private const string GoldenSpinKey = "GOLDEN_SPIN";
        private const string LottoBonusKey = "LUCY_LOTTO_BONUS";


        public BonusApi(ApiRequestManager apiRequestManager, GameSession gameSession) : base(apiRequestManager)
        {
            _gameSession = gameSession;
        }

        #region Hourly

        private static readonly RpcAddress HourlyBonusRpc =
            new RpcAddress(ServerCommunicator.Infrastructure, "bonusservice/checkForHourlyBonus.do");

        /// <summary>
        /// This is the only request here that also sends user_sn_id besides the user and session
        /// ids.
        /// </summary>
        public async Task<SpecialBonusInfo> GetHourlyBonus()
        {
            return
                await
                    MakeRequest<SpecialBonusInfo>(HourlyBonusRpc,
                        () =>
                            new GetSpecialBonusRequest()
                            {
                                userId = _gameSession.Session.UserId,
                                session_id = _gameSession.Session.SessionId,
                                user_id = _gameSession.Session.UserId,
                                user_sn_id = _gameSession.Session.UserSnId,
                            }, true).ConfigureAwait(false);
        }

        /// <summary>
        /// CollectHourlyBonus, CollectMegaBonus and CollectBonus all post to this one endpoint, so
        /// the request type's fields alone decide which collect happens.
        /// </summary>
        private static readonly RpcAddress CollectBonusRpc = new RpcAddress(ServerCommunicator.Infrastructure, "bonusservice/collectBonus.do");

        public async Task<CollectHourlyBonusResponse> CollectHourlyBonus()
        {
            return
                await
                    MakeRequest<CollectHourlyBonusResponse>(CollectBonusRpc,
                        () =>
                            new CollectHourlyBonusRequest()
                            {
                                userId = _gameSession.Session.UserId,
                                session_id = _gameSession.Session.SessionId,
                                user_id = _gameSession.Session.UserId,
                            }, false).ConfigureAwait(false);
        }

        #endregion

        #region Mega

        /// <summary>
        /// The bool is sent as an int, so true gives like = 1 and false gives like = 0.
        /// GetBonusTypeStr runs inside the lambda, so an unmapped bonusType throws only when
        /// MakeRequest builds the request.
        /// </summary>
        public async Task<CollectMegaBonusResponse> CollectMegaBonus(bool isPageLiked, long bonusId, BonusType bonusType)
        {
            return await
                    MakeRequest<CollectMegaBonusResponse>(CollectBonusRpc,
                        () =>
                            new CollectMegaBonusRequest()
                            {
                                bonusType = GetBonusTypeStr(bonusType),
                                userId = _gameSession.Session.UserId,
                                session_id = _gameSession.Session.SessionId,
                                user_id = _gameSession.Session.UserId,
                                like = isPageLiked?1:0,
                                bonusID = bonusId,
                            }, false).ConfigureAwait(false);
        }

        private static readonly RpcAddress SpinMegaBonusRpc = new RpcAddress(ServerCommunicator.Infrastructure, "bonusservice/spinMegaBonus.do");

        /// <summary>
        /// Sends only the ids and the bonus key. Any spin result comes back in
        /// SpinMegaBonusResponse.
        /// </summary>
        public async Task<SpinMegaBonusResponse> SpinMegaBonus(BonusType bonusType)
        {
            return
                await
                    MakeRequest<SpinMegaBonusResponse>(SpinMegaBonusRpc,
                        () =>
                            new SpinMegaBonusRequest()
                            {
                                userId = _gameSession.Session.UserId,
                                session_id = _gameSession.Session.SessionId,
                                user_id = _gameSession.Session.UserId,
                                bonusType = GetBonusTypeStr(bonusType)
                            }, true).ConfigureAwait(false);
        }

        private static readonly RpcAddress GetMegaBonusRpc = new RpcAddress(ServerCommunicator.Infrastructure, "bonusservice/getMegaBonusValues.do");

        /// <summary>
        /// Fetches the values for the given bonus kind. The same key mapping and deferred exception
        /// apply as in SpinMegaBonus.
        /// </summary>
        public async Task<MegaBonusValuesResponse> GetMegaBonus(BonusType bonusType)
        {
            return
                await
                    MakeRequest<MegaBonusValuesResponse>(GetMegaBonusRpc,
                        () =>
                            new GetMegaBonusRequest()
                            {
                                userId = _gameSession.Session.UserId,
                                session_id = _gameSession.Session.SessionId,
                                user_id = _gameSession.Session.UserId,
                                bonusType = GetBonusTypeStr(bonusType)
                            }, true).ConfigureAwait(false);
        }


        #endregion


        #region Spin bonuses

        private static readonly RpcAddress NeedRecoverRpc = new RpcAddress(ServerCommunicator.Infrastructure, "bonusservice/needRecover.do");
        /// <summary>
        /// Sends the ids only, with no bonus type. The reply type alone reports whether recovery is
        /// needed.
        /// </summary>
        public async Task<NeedRecoveryResponse> NeedRecover()
        {
            return 
                await 
                    MakeRequest<NeedRecoveryResponse>(NeedRecoverRpc, 
                        () => 
                            new NeedRecoverRequest
                            {
                                userId = _gameSession.Session.UserId,
                                session_id = _gameSession.Session.SessionId,
                                user_id = _gameSession.Session.UserId,
                            }, true).ConfigureAwait(false);
        }

        private static readonly RpcAddress SpinBonusRpc = new RpcAddress(ServerCommunicator.Infrastructure, "bonusservice/spinBonus.do");

        public async Task<SpinBonusResponse> SpinBonus(BonusType bonusType)
        {
            return
                await
                    MakeRequest<SpinBonusResponse>(SpinBonusRpc,
                        () =>
                            new SpinBonusRequest()
                            {
                                userId = _gameSession.Session.UserId,
                                session_id = _gameSession.Session.SessionId,
                                user_id = _gameSession.Session.UserId,
                                bonusType = GetBonusTypeStr(bonusType)
                            }, true).ConfigureAwait(false);
        }

        /// <summary>
        /// Unlike the other endpoints, this address passes RequestPlacement.BODY, so its parameters
        /// are placed in the request body.
        /// </summary>
        private static readonly RpcAddress GetBonusSettingsRpc = new RpcAddress(ServerCommunicator.Infrastructure, "bonusservice/getBonusSettings.do", Core.Http.RequestPlacement.BODY);

        /// <summary>
        /// Keys are joined before the request is built, so an unsupported type throws here, before
        /// any call. For example, MegaBonus and GoldenBonus give "MEGA_BONUS,GOLDEN_SPIN". A null
        /// array throws from Select.
        /// </summary>
        public async Task<GetBonusSettingsResponse> GetBonusSettings(params BonusType[] bonusTypes)
        {
            var bonusTypesStr = string.Join(",", bonusTypes.Select(GetBonusTypeStr));
            var settings = await MakeRequest<GetBonusSettingsDto>(GetBonusSettingsRpc,
                        () =>
                            new GetBonusSettingsRequest()
                            {
                                session_id = _gameSession.Session.SessionId,
                                user_id = _gameSession.Session.UserId,
                                userId = _gameSession.Session.UserId,
                                bonusTypes = bonusTypesStr
                            }, false).ConfigureAwait(false);

            var converted = new GetBonusSettingsResponse();
            // Every returned key goes back through GetBonusType. One unrecognised key throws
            // NotSupportedException and discards the whole result. Only each entry's result field
            // is kept.
            foreach (var keyValuePair in settings)
            {
                // Each known key maps to a distinct enum value, so entries cannot overwrite one
                // another.
                converted[GetBonusType(keyValuePair.Key)] = keyValuePair.Value.result;
            }
            return converted;
        }

        #endregion

        #region Luckyspin bonuses
        /// <summary>
        /// This address is protected rather than private, so derived types can reach it as well.
        /// </summary>
        protected static readonly RpcAddress GetBonusValuesRpc =
            new RpcAddress(ServerCommunicator.Infrastructure, "bonusservice/getBonusValues.do");

        /// <summary>
        /// This request sets userId, session_id and uniqueId but no user_id, unlike most requests
        /// in this class.
        /// </summary>
        public async Task<GetBonusValuesResponse> GetValues(string uniqueId)
        {
            return
                await
                    MakeRequest<GetBonusValuesResponse>(GetBonusValuesRpc,
                        () =>
                            new GetBonusValuesRequest()
                            {
                                userId = _gameSession.Session.UserId,
                                session_id = _gameSession.Session.SessionId,
                                uniqueId = uniqueId
                            }, true).ConfigureAwait(false);
        }


        /// <summary>
        /// This uses the shared collect endpoint and identifies the bonus only by bonusId, with no
        /// type key.
        /// </summary>
        public async Task<CollectBonusResponse> CollectBonus(long bonusId)
        {
            return await
                    MakeRequest<CollectBonusResponse>(CollectBonusRpc,
                        () =>
                            new CollectBonusRequest()
                            {
                                userId = _gameSession.Session.UserId,
                                session_id = _gameSession.Session.SessionId,
                                bonusId = bonusId
                            }, false).ConfigureAwait(false);
        }

        /// <summary>
        /// Builds the request for GetUserBonuses from the session ids alone. Returning Object lets
        /// it serve as the lambda's result without naming a concrete type.
        /// </summary>
        private Object BuildRequest()
        {
            return new NeedRecoveryRequest
            {
                userId = _gameSession.Session.UserId,
                user_id = _gameSession.Session.UserId,
                session_id = _gameSession.Session.SessionId,
            };
        }

        protected static readonly RpcAddress GetUserBonuserRpc =
            new RpcAddress(ServerCommunicator.Infrastructure, "bonusservice/getUserBonuses.do");

        /// <summary>
        /// The reply is deserialized directly as a list of UserBonus, with no conversion
        /// afterwards.
        /// </summary>
        public async Task<List<UserBonus>> GetUserBonuses()
        {
            return
                await
                    MakeRequest<List<UserBonus>>(GetUserBonuserRpc,
                        () => BuildRequest(), true).ConfigureAwait(false);
        }
        #endregion
        #region HelperMethods
        /// <summary>
        /// Maps exactly five enum members to their keys. Any other value throws
        /// NotSupportedException carrying the member's name.
        /// </summary>
        private string GetBonusTypeStr(BonusType type)
        {
            switch (type)
            {
                case BonusType.SpecialBonus:
                    return SpecialBonusKey;
                case BonusType.MegaBonus:
                    return MegaBonusKey;
                case BonusType.RespinMegaBonus:
                    return RespinMegaBonusKey;
                case BonusType.GoldenBonus:
                    return GoldenSpinKey;
                case BonusType.LottoBonus:
                    return LottoBonusKey;
                default:
                    throw new NotSupportedException(type.ToString());
            }
        }

        /// <summary>
        /// The match is exact and case-sensitive: "GOLDEN_SPIN" returns GoldenBonus, but
        /// "golden_spin" or null falls to default and throws.
        /// </summary>
        private BonusType GetBonusType(string bonusType)
        {
            switch (bonusType)
            {
                case MegaBonusKey: return BonusType.MegaBonus;
                case GoldenSpinKey: return BonusType.GoldenBonus;
                case RespinMegaBonusKey: return BonusType.RespinMegaBonus;
                case SpecialBonusKey: return BonusType.SpecialBonus;
                case LottoBonusKey: return BonusType.LottoBonus;
                default:
                    throw new NotSupportedException(bonusType);
            }
        }
        #endregion
    }
}
