/****************   Imports   ****************/
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MFM.API.Promotions;
using MFM.License;
using SM.Base.Configuration;
using SM.Base.GameSession;
using SM.Base.Utility;
using BRITEVEX.Shared;
using BRITEVEX.Shared.API.Infra;
using BRITEVEX.Shared.API.Model;
using BRITEVEX.Shared.API.Model.BonusesPromo;
using BRITEVEX.Shared.API.Model.Lobby;
using BRITEVEX.Shared.Services.PromoServices.PromotionsLobby.Models;

namespace BRITEVEX.Shared.API {
    /// <summary>
    /// Wraps the lobby's server calls as typed async methods, each passing an RPC name, a payload
    /// factory and an encryption flag to the inherited MakeRequest or MakeRequestSafe. Payloads are
    /// built inside lambdas, so user and session ids from _gameSession are read when the request
    /// builds its payload. The tier methods come in pairs: the plain form returns the deserialized
    /// result, while the Safe form returns it wrapped in a UniformResponse and also passes a list
    /// of codes. Each await uses ConfigureAwait(false), so code after it does not need to resume on
    /// the caller's context.
    /// </summary>
    public class LobbyApi : LobbyRawApi, IPersonalOffersServiceApi, IPiggyBankServiceApi, IPromotionsApi, IPaymentServiceApi, IGiftApi, IContestApi
    {
        public  async Task<FeatureDto[]> GetFeaturesAsync(IEnumerable<GameFeature> features)
        {
            // Cast<int> turns each GameFeature into its integer value, and ToArray runs it when
            // the payload lambda runs, so a null sequence fails only then.
            return await MakeRequest<FeatureDto[]>(
                GetFeaturesRpc,
                () => new {features = features.Cast<int>().ToArray()},
                encrypted: true
            ).ConfigureAwait(false);
        }

        public async Task<GameInfoDto[]> GetGamesProgressive()
        {
            // The server answers with a map keyed by string; only its values are kept, and their
            // order is whatever order the Dictionary enumerates them in.
            var req = await MakeRequest<Dictionary<string, GameInfoDto>>(CommonRpc, () => new object(), true).ConfigureAwait(false);

            var result = req.Values.ToArray();
            return result;
        }

        public async Task<GetSlotoClassicInfoResponse> GetSlotoClassicsLobbyInfo(bool fromSlotoClassicLobby)
        {
            // The user id is sent under both user_id and userId, and the flag goes out as 1 or 0
            // rather than as a bool.
            var result =
                await
                    MakeRequest<GetSlotoClassicInfoResponse>(
                        LobbyRawApi.CommonRpc,
                        () => new GetSlotoClassicInfoRequest()
                        {
                            user_id = _gameSession.Session.UserId,
                            userId = _gameSession.Session.UserId,
                            session_id = _gameSession.Session.SessionId,
                            is_sloto_classics_lobby_request = fromSlotoClassicLobby ? 1 : 0

                        }, true).ConfigureAwait(false);

            return result;
            
        }

        /// <summary>
        /// This method and GetUserTierInfoSafe hit the same RPC with an empty payload and differ
        /// only in how the result comes back.
        /// </summary>
        public  async Task<GetUserTierInfoResponse> GetUserTierInfo()
        {
            var result =
                await
                    MakeRequest<GetUserTierInfoResponse>(
                        LobbyRawApi.GetUserTierInfoRpc,
                        () => new { }, true).ConfigureAwait(false);
            return result;
        }

        public async Task<UniformResponse<GetUserTierInfoResponse>> GetUserTierInfoSafe()
        {
            // The codes -999 and -10000 are handed to MakeRequestSafe along with the call, and the
            // result comes back as a UniformResponse instead of a bare GetUserTierInfoResponse.
            var result =
                await
                    MakeRequestSafe<GetUserTierInfoResponse>(
                        LobbyRawApi.GetUserTierInfoRpc,
                        () => new { }, true, new long[] { -999L, -10000L } ).ConfigureAwait(false);
            return result;
        }


        public async Task<List<TierInfo>> GetTiersInfo()
        {
            var result =
                await
                    MakeRequest<List<TierInfo>>(
                        LobbyRawApi.GetTiersInfoRpc,
                        () => new { }, true).ConfigureAwait(false);
            return result;
        }

        /// <summary>
        /// Same RPC as GetTiersInfo, with the same two codes as GetUserTierInfoSafe.
        /// </summary>
        public async Task<UniformResponse<List<TierInfo>>> GetTiersInfoSafe()
        {
            var result =
                await
                    MakeRequestSafe<List<TierInfo>>(
                        LobbyRawApi.GetTiersInfoRpc,
                        () => new { }, true, new long[] { -999L, -10000L }).ConfigureAwait(false);
            return result;
        }

        public async Task UpdateInfoAsync(string first, string last, string city, string country, int friendsCount, bool isPageLiked,
            string email, int gender)
        {
            await MakeRequest<object>(
                CommonRpc,
                () => new UpdateUserInfoRequest() {
                    user_id = _gameSession.Session.UserId,
                    session_id = _gameSession.Session.SessionId,
                    firstname = first,
                    lastname = last,
                    city = city,
                    country = country,
                    gender = gender,
                    app_friends_count = friendsCount,
                    like = isPageLiked ? 1 : 0,
                    email = email,
                    email_usage_authorized = string.IsNullOrWhiteSpace(email) ? 0 : 1
                },
                encrypted: true).ConfigureAwait(false);
        }

        public async Task UpdateMobileUserInfoAsync(UpdateMobileUserInfoRequest dto, string supplierId, string vendorId)
        {
            await MakeRequest<object>(
                CommonRpc,
                () =>
                {
                    // This writes into the caller's dto, so any user_id or session_id it carried
                    // is replaced by the current session's values and stays changed after the
                    // call.
                    dto.user_id = _gameSession.Session.UserId;
                    dto.session_id = _gameSession.Session.SessionId;
                    return dto;
                },
                encrypted: true).ConfigureAwait(false);
        }
    }
}
