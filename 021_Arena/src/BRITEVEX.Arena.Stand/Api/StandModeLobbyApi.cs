/*
 * Answers lobby, payment and gift calls for stand mode by mixing fixed local answers with
 * pass-through calls. In-app message queries and payment pages return empty or default results,
 * and tier queries return one fixed tier. Feature lookup goes to a GameFeatureApi, and every other
 * member forwards its arguments unchanged to a LobbyApi built from the constructor's dependencies.
 * Both helpers are created once per instance and kept for its lifetime, so all forwarded calls
 * share the same session, conveyor and settings.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ApiCommunication.Network;
using SYDENOR.Common.Env;
using BRITEVEX.Contracts.Api;
using BRITEVEX.Contracts.Session;
using BRITEVEX.InApp.API.Model;
using BRITEVEX.Payments.API.Model;
using BRITEVEX.Payments.API.Model.Credit;
using BRITEVEX.Payments.API.Model.TransactionStatus;
using BRITEVEX.Payments.API.Model.TransactionStatus.V3;
using SM.Segmentation.API;
using BRITEVEX.Shared.API;
using SocialNetwork.Features;
using ApiCommunication.API.Infra.Conveyor;
using BRITEVEX.Contracts.Settings;
using BRITEVEX.Shared.Common.Model;
using SM.Segmentation.Api;
using SM.Segmentation.Dto;
using BRITEVEX.Shared.API.Model.Gifts;
using BRITEVEX.Shared.SlotoClub.Model.Dto;
using BRITEVEX.Trs.API.Model.Dto;

namespace BRITEVEX.Arena.Stand.Api
{
    public class StandModeLobbyApi : ILobbyApi, IPaymentServiceApi, IGiftApi
    {
        /// <summary>
        /// Built in the constructor from all eight dependencies. It is the target of the forwarded
        /// in-app, user info, transaction, gift and settings calls.
        /// </summary>
        private readonly LobbyApi _lobbyApi;
        /// <summary>
        /// Built from only the session and the conveyor, and used only by GetFeatures.
        /// </summary>
        private readonly GameFeatureApi _gameFeatureApi;

        /// <summary>
        /// Both helpers are created eagerly here, so construction needs every dependency even
        /// though the stubbed methods never touch them.
        /// </summary>
        public StandModeLobbyApi(
            IDeviceInfo deviceInfo, 
            GameSession gameSession, 
            IIdService idService, 
            IAppSettings appSettings, 
            IGlobalAppParams globalAppParams,
            IRequestConveyor conveyor,  
            IFeatureProvider featureProvider, 
            IServerCommunicatorBuilder builder)
        {
            _lobbyApi = new LobbyApi(deviceInfo, gameSession, idService, appSettings, globalAppParams, conveyor, featureProvider, builder);
            _gameFeatureApi = new GameFeatureApi(gameSession, conveyor);
        }

        /// <summary>
        /// Stub: no in-app messages are fetched, and callers always get an empty array whatever the
        /// event type or value.
        /// </summary>
        public Task<UserMessageModel[]> GetUserMessages(InAppEventType inAppEventType, string eventValue)
        {
            return Task.FromResult(new UserMessageModel[0]);
        }
        
        /// <summary>
        /// The id list is ignored and an empty array is returned.
        /// </summary>
        public Task<UserMessageModel[]> GetFilteredUserMessages(string inAppsIds)
        {
            return Task.FromResult(new UserMessageModel[0]);
        }

        public Task<UserMessageModel[]> GetUserMessages()
        {
            return Task.FromResult(new UserMessageModel[0]);
        }

        /// <summary>
        /// Returns a default-constructed response, so any field the caller reads holds its default
        /// value. The reconnect and session-care flags have no effect.
        /// </summary>
        public Task<GetPaymentPageResponse<T>> GetPaymentPage<T>(PaymentPageType paymentPageType, ScreenResolutionType screenResolutionType, KeyValuePair<string, string>[] additionalParams, bool withSilentReconnect = true, bool withSessionCare = true)
        {
            return Task.FromResult(new GetPaymentPageResponse<T>());
        }
        
        /// <summary>
        /// Same as GetPaymentPage, but for the V3 response type.
        /// </summary>
        public Task<GetPaymentPageResponseV3> GetPaymentPageV3(PaymentPageType paymentPageType, ScreenResolutionType screenResolutionType, KeyValuePair<string, string>[] additionalParams, bool withSilentReconnect = true, bool withSessionCare = true)
        {
            return Task.FromResult(new GetPaymentPageResponseV3());
        }

        /// <summary>
        /// Fixed answer: the user is on tier 1 with 0 loyalty points, and tier 2 is the next tier.
        /// </summary>
        public Task<UniformResponse<GetUserTierInfoResponse>> GetUserTierInfoSafe()
        {
            return Task.FromResult(new UniformResponse<GetUserTierInfoResponse>(new GetUserTierInfoResponse
            {
                currentTierId = 1,
                loyaltyPoints = 0,
                nextTierId = 2
            }));
        }

        /// <summary>
        /// One hard-coded tier, id 1 named Bronze, with an empty benefits list, so a consumer
        /// iterating over benefits sees none.
        /// </summary>
        public Task<UniformResponse<List<TierInfo>>> GetTiersInfoSafe()
        {
            return Task.FromResult(new UniformResponse<List<TierInfo>>(new List<TierInfo>
            {
                new TierInfo 
                { 
                    tierId = 1, 
                    tierName = "Bronze",
                    tierBenefits = new List<TierBenefit>()
                }
            }));
        }

        public Task<List<TierInfo>> GetTiersInfo()
        {
            // Copies the one-element list into a new List before wrapping it in a completed task.
            // The content matches GetTiersInfoSafe.
            return Task.FromResult(new List<TierInfo>(new List<TierInfo>
            {
                new TierInfo 
                { 
                    tierId = 1, 
                    tierName = "Bronze",
                    tierBenefits = new List<TierBenefit>()
                }
            }));
        }

        /// <summary>
        /// From here on, calls go to _lobbyApi unchanged, so their results and failures come from
        /// LobbyApi and not from this class.
        /// </summary>
        public Task UpdateViewedInApp(long inAppId)
        {
            return _lobbyApi.UpdateViewedInApp(inAppId);
        }
    
        public Task SendUserActionRequest(long inAppId, long ctaId, MessageAction actionId)
        {
            return _lobbyApi.SendUserActionRequest(inAppId, ctaId, actionId);
        }

        public Task<GameFeaturesDto> GetFeatures(IEnumerable<GameFeature> segmentIds, IEnumerable<string> featuresId)
        {
            return _gameFeatureApi.GetFeatures(segmentIds, new string[0]);
        }

        public Task UpdateUserInfo(string first, string last, string city, string country, int friendsCount, bool isPageLiked, string email, int gender)
        {
            return _lobbyApi.UpdateUserInfo(first, last, city, country, friendsCount, isPageLiked, email, gender);
        }
        
        public Task UpdateMobileUserInfo(string supplierId, string vendorId)
        {
            return _lobbyApi.UpdateMobileUserInfo(supplierId, vendorId);
        }

        public Task<UniformResponse<CreateTransactionResponse>> CreateTransaction(
            int paymentPageId, 
            int paymentOptionId, 
            long pageAttributeId, 
            TransactionSourceType transactionSourceType, 
            KeyValuePair<string, string>[] additionalParams)
        {
            // Arguments are passed through in the same order, and no defaults are added here.
            return _lobbyApi.CreateTransaction(paymentPageId, paymentOptionId, pageAttributeId, transactionSourceType, additionalParams);
        }

        public Task<ApiResponse<ClientTokenResponse>> GetClientToken(string transactionId, PaymentMethod paymentMethod, TimeSpan timeout)
        {
            return _lobbyApi.GetClientToken(transactionId, paymentMethod, timeout);
        }

        public Task<SessionTokenResponse> GetSessionToken()
        {
            return _lobbyApi.GetSessionToken();
        }

        public Task<ApiResponse<TransactionStatusResponseDto>> GetTransactionStatus(string transactionId)
        {
            return _lobbyApi.GetTransactionStatus(transactionId);
        }

        public Task<ApiResponse<TransactionStatusResponseDto>> UpdateTransaction(string transactionId, PaymentMethod paymentMethod, IDictionary<string, string> storeSpecificParams, bool recoveryFlow, TimeSpan timeout)
        {
            return _lobbyApi.UpdateTransaction(transactionId, paymentMethod, storeSpecificParams, recoveryFlow, timeout);
        }

        public Task<ApiResponse<TransactionStatusResponseDtoV3>> GetTransactionStatusV3(string transactionId)
        {
            return _lobbyApi.GetTransactionStatusV3(transactionId);
        }

        public Task<ApiResponse<TransactionStatusResponseDtoV3>> UpdateTransactionV3(string transactionId, PaymentMethod paymentMethod,
            IDictionary<string, string> storeSpecificParams, bool recoveryFlow, TimeSpan timeout, int paymentTypeId = 1)
        {
            // paymentTypeId is 1 when the caller omits it, and that value is forwarded as-is.
            return _lobbyApi.UpdateTransactionV3(transactionId, paymentMethod, storeSpecificParams, recoveryFlow, timeout, paymentTypeId);
        }

        public Task<ApiResponse<TransactionStatusResponseDto>> CancelTransaction(string transactionId)
        {
            return _lobbyApi.CancelTransaction(transactionId);
        }

        public Task<GetUserStatsResponse> GetTodayReceivers()
        {
            return _lobbyApi.GetTodayReceivers();
        }

        public Task<CouponLight> CollectCouponPromoCode(string couponPromoCode)
        {
            return _lobbyApi.CollectCouponPromoCode(couponPromoCode);
        }

        public Task<GetCardOptionsResponse> GetCardOptions(GiftAfterPurchasePaymentId paymentId, long[] paymentOptionIds)
        {
            return _lobbyApi.GetCardOptions(paymentId, paymentOptionIds);
        }

        public Task<Coupon[]> GetGifts(bool useCache)
        {
            return _lobbyApi.GetGifts(useCache);
        }

        public Task<CouponLight> SendGift(int giftType, SocialNetworkUser userProfile, IEnumerable<string> recieversId)
        {
            return _lobbyApi.SendGift(giftType, userProfile, recieversId);
        }

        public Task<CollectedCouponInfo> CollectGift(string token)
        {
            return _lobbyApi.CollectGift(token);
        }

        public Task<CollectAllGiftsResponse> CollectAllGifts()
        {
            return _lobbyApi.CollectAllGifts();
        }

        public Task<UserStatsSettings> SetSettingsValueByName(string settingsName, bool value)
        {
            return _lobbyApi.SetSettingsValueByName(settingsName, value);
        }

        public Task<ApiResponse<TransactionStatusResponseDtoV3>> UpdateInternalTransaction(string transactionId, TimeSpan timeout)
        {
            return _lobbyApi.UpdateInternalTransaction(transactionId, timeout);
        }
    }
}
