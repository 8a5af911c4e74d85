/*
 * Async lobby contract that also inherits the payment and gift contracts. It fetches user messages
 * (all of them, by in-app event type and value, or by a string of in-app ids), marks an in-app as
 * viewed, reports a call-to-action click, reads tier data and resolves game features. The two tier
 * calls return UniformResponse wrappers; the other calls return raw arrays or a bare Task.
 */
using BRITEVEX.InApp.API.Model;
using BRITEVEX.Trs.API.Model.Dto;
using System.Collections.Generic;
using System.Threading.Tasks;
using ApiCommunication.Network;

namespace BRITEVEX.Shared.API
{
    public interface ILobbyApi : IPaymentServiceApi, IGiftApi
    {
        Task<UserMessageModel[]> GetUserMessages();

        Task<UserMessageModel[]> GetUserMessages(InAppEventType inAppEventType, string eventValue);

        Task<UserMessageModel[]> GetFilteredUserMessages(string inAppsIds);

        Task UpdateViewedInApp(long inAppId);

        Task<UniformResponse<GetUserTierInfoResponse>> GetUserTierInfoSafe();

        Task<UniformResponse<List<TierInfo>>> GetTiersInfoSafe();

        Task SendUserActionRequest(long inAppId, long ctaId, MessageAction actionId);

        Task<BRITEVEX.Shared.API.Model.FeatureDto[]> GetFeatures(IEnumerable<BRITEVEX.Shared.API.Model.Lobby.GameFeature> features);
    }
}
