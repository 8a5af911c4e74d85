/*
 * Wraps lobby server endpoints for offers, the piggy bank, promotions, features, user data, tiers,
 * inbox, payments and gifts as async methods over LobbyRawApi. Every method follows the same path:
 * it builds a request with CreateJsonRequest from a path (via GetUri or RemoteServiceUri),
 * attaches values as form posts or custom params, sends it through ApiRequestManager.SendRequest
 * and converts the reply with ToUniformResponse. Methods typed as UniformResponse hand back the
 * whole wrapper so callers can check the server status, while the rest return only its Data
 * payload. The game session supplies the session for GetUserInfo and the client type that chooses
 * the payment method for payment pages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Evtero;
using SYDENOR.Common.SocialNetwork;
using SF.PClStorage;
using BRITEVEX.Shared.API.Infra;
using BRITEVEX.Shared.API.Model;
using BRITEVEX.Shared.API.Model.Gifts;
using BRITEVEX.Shared.API.Model.Lobby;
using BRITEVEX.Shared.API.Model.Lobby.INBox;
using BRITEVEX.Shared.API.Model.Lobby.Promotions;
using BRITEVEX.Shared.API.Model.PersonalOffers;
using BRITEVEX.Shared.API.Model.PiggyBank;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Paging;
using BRITEVEX.Shared.Payments.Model;
using BRITEVEX.Shared.Server.Model;
using BRITEVEX.Shared.Settings;

namespace BRITEVEX.Shared.API
{
    public partial class LobbyApi : LobbyRawApi, IPersonalOffersServiceApi, IPiggyBankServiceApi, IPromotionsApi, IPaymentServiceApi, IGiftApi, IContestApi
    {
        /// <summary>
        /// Read by GetUserInfo and GetPaymentPage, so its Session must be set before either is
        /// called; GetPaymentPage also needs Session.ClientType to be one that GetPaymentMethod
        /// maps.
        /// </summary>
        readonly GameSession _gameSession;
        readonly IThreadEnvironment _gameThreadEnvironment;
        readonly IIdService _idService;
        /// <summary>
        /// Supplies the server config that GetTodayReceivers reads for the number of receivers to
        /// request.
        /// </summary>
        readonly AppSettings _appSettings;
        Action<bool> _maintenanceActiveHandler = _ => { };
        bool _isMaintenance;

        /// <summary>
        /// Returns the whole wrapper instead of Data, so the caller can tell a failed reply from an
        /// empty one.
        /// </summary>
        public async Task<UniformResponse<GetInitialDataResponse>> GetPersonalOffersInitialData()
        {
            var apiRequest = CreateJsonRequest(GetUri("offers/initialdata"));
            var result = await ApiRequestManager.SendRequest(apiRequest);
            return result.ToUniformResponse<GetInitialDataResponse>();
        }

        public async Task<UniformResponse<GameOfferResponse>> CheckActiveOffer()
        {
            var apiRequest = CreateJsonRequest(GetUri("offers/showOnce"), true);
            // ConfigureAwait(false) lets the code after SendRequest resume on any thread, so
            // callers of the offer methods must not assume they are back on the thread that called
            // them.
            var httpResponse = await ApiRequestManager.SendRequest(apiRequest).ConfigureAwait(false);
            return httpResponse.ToUniformResponse<GameOfferResponse>();
        }

        public async Task<UniformResponse<GameOfferResponse>> HandleTriggeredEvent(
            TriggerType triggerType, IEnumerable<long> offerIds)
        {
            var apiRequest = CreateJsonRequest(GetUri("offers/showOnceOnTrigger"), true);
            // Both values travel as custom params rather than form fields; offerIds is passed
            // through as the enumerable it was given.
            apiRequest.WithCustomParam("triggerType", triggerType);
            apiRequest.WithCustomParam("offerIds", offerIds);
            var httpResponse = await ApiRequestManager.SendRequest(apiRequest).ConfigureAwait(false);
            return httpResponse.ToUniformResponse<GameOfferResponse>();
        }

        public async Task<UniformResponse<PurchaseOfferResponse>> PurchaseOffer(long offerId, string mobileProductName)
        {
            var apiRequest = CreateJsonRequest(GetUri("offers/purchase"), true);
            var httpResponse = await ApiRequestManager.SendRequest(apiRequest).ConfigureAwait(false);
            return httpResponse.ToUniformResponse<PurchaseOfferResponse>();
        }

        /// <summary>
        /// Only Data is returned, so the status in the wrapper is dropped and callers see just the
        /// payload; the other piggy bank calls below do the same.
        /// </summary>
        public async Task<GetPiggyBankResponse> GetPiggyBank()
        {
            var apiRequest = CreateJsonRequest(GetUri("piggybank/info"), true);
            var httpResponse = await ApiRequestManager.SendRequest(apiRequest);
            return httpResponse.ToUniformResponse<GetPiggyBankResponse>().Data;
        }

        public async Task<GetPiggyBankPaymentTokenResponse> GetPiggyBankPaymentToken()
        {
            var apiRequest = CreateJsonRequest(GetUri("piggybank/paymentToken"), true);
            var httpResponse = await ApiRequestManager.SendRequest(apiRequest);
            return httpResponse.ToUniformResponse<GetPiggyBankPaymentTokenResponse>().Data;
        }

        public async Task<MarkPiggyBankPopupShownResponse> MarkPiggyBankPopupShown()
        {
            var apiRequest = CreateJsonRequest(GetUri("piggybank/popupShown"), true);
            var httpResponse = await ApiRequestManager.SendRequest(apiRequest);
            return httpResponse.ToUniformResponse<MarkPiggyBankPopupShownResponse>().Data;
        }

        public async Task<IReadOnlyCollection<PromotionInfo>> GetAllActivePromotions()
        {
            var apiRequest = CreateJsonRequest(GetUri("lobby/activePromotions"));
            var httpResponse = await ApiRequestManager.SendRequest(apiRequest);
            return httpResponse.ToUniformResponse<IReadOnlyCollection<PromotionInfo>>().Data;
        }

        /// <summary>
        /// The request manager and device info go to the base class; the other four services are
        /// kept for the calls in this class.
        /// </summary>
        public LobbyApi(ApiRequestManager apiRequestManager, IDeviceInfo deviceInfo, GameSession gameSession, IThreadEnvironment gameThreadEnvironment, IIdService idService, AppSettings appSettings)
            : base(apiRequestManager, deviceInfo)
        {
            _gameSession = gameSession;
            _gameThreadEnvironment = gameThreadEnvironment;
            _idService = idService;
            _appSettings = appSettings;
        }

        public async Task UpdateAdxInfo(string creativeString)
        {
            var updateAdx = CreateJsonRequest(GetUri("update_adx_info"));
            // The creative string is sent as a form field; the reply is not read, so the await
            // only waits for the send to finish.
            updateAdx.WithFormPost("adx_campaign_string", creativeString);
            await ApiRequestManager.SendRequest(updateAdx);
        }

        public async Task<FeatureDto[]> GetFeatures(IEnumerable<GameFeature> features)
        {
            // string.Join calls ToString on each GameFeature, so enum names rather than numbers
            // are sent, e.g. two features X and Y give "X,Y"; an empty sequence gives an empty
            // features value.
            var featuresValue = string.Join(",", features);
            var request = CreateJsonRequest(RemoteServiceUri +
                                            UriHelper.AddQueryParam("lobby/v2/features", "features", featuresValue));

            var httpResponse = await ApiRequestManager.SendRequest(request);
            var response = httpResponse.ToUniformResponse<FeatureDto[]>().Data;

            return response;
        }

        public async Task<GameInfoDto[]> GetGamesInfo()
        {
            // The version query value is fixed, so every call asks for the same games info set.
            var request = CreateJsonRequest(RemoteServiceUri + UriHelper.AddQueryParam("lobby/gamesInfo", "version", "cnc"));

            var httpResponse = await ApiRequestManager.SendRequest(request);
            var response = httpResponse.ToUniformResponse<GameInfoDto[]>();

            return response.Data;
        }

        public async Task<GetSlotoClassicInfoResponse> GetSlotoClassicInfo(bool fromSlotoClassicLobby)
        {
            /*
             * На стороне сервера этот запрос используется для двух вещей:
             *  1) Проверяем, нужно ли выдавать пользователю диалог о судьбе игр (миграции в SM)
             *  2) Инфа о миграциях, датах окончания работы легаси-игр
             *  
             * Нам нужна только вторая информация, поэтому указываем параметры, чтобы сервер отсылал только ее
             */

            var request = CreateJsonRequest(RemoteServiceUri + UriHelper.AddQueryParam("lobby/v4/SlotoClassicInfo", "noDialog", fromSlotoClassicLobby));
            var httpResponse = await ApiRequestManager.SendRequest(request);
            return httpResponse.ToUniformResponse<GetSlotoClassicInfoResponse>().Data;
        }

        /// <summary>
        /// Uses the session currently held by _gameSession and hands it to the overload that takes
        /// a session.
        /// </summary>
        public Task<GetUserInfoResponse> GetUserInfo()
        {
            return GetUserInfo(_gameSession.Session);
        }

        public async Task<GetUserTierInfoResponse> GetUserTierInfo()
        {
            var request = CreateJsonRequest(RemoteServiceUri + "lobby/tier/userInfo");
            var httpResponse = await ApiRequestManager.SendRequest(request);
            var result = httpResponse.ToUniformResponse<GetUserTierInfoResponse>().Data;
            if (result != null)
            {
                // ServerTime is rounded to a whole number before conversion; Math.Round rounds
                // halves to even, so 1000.5 becomes 1000 and 1001.5 becomes 1002. The timestamp is
                // only filled when the payload is present, so a null result is returned untouched.
                result.ServerTimestampOnResponse = DateTimeUtils.ConvertUnixToDateTime(Math.Round(result.ServerTime));
            }

            return result;
        }

        /// <summary>
        /// Same endpoint and timestamp handling as GetUserTierInfo, but the whole wrapper is
        /// returned so callers can check the status even when Data is null.
        /// </summary>
        public async Task<UniformResponse<GetUserTierInfoResponse>> GetUserTierInfoSafe()
        {
            var apiRequest = CreateJsonRequest(RemoteServiceUri + "lobby/tier/userInfo");
            var httpResponse = await ApiRequestManager.SendRequest(apiRequest);
            var result = httpResponse.ToUniformResponse<GetUserTierInfoResponse>();
            if (result.Data != null)
            {
                result.Data.ServerTimestampOnResponse = DateTimeUtils.ConvertUnixToDateTime(Math.Round(result.Data.ServerTime));
            }

            return result;
        }

        public async Task<List<TierInfo>> GetTiersInfo()
        {
            var request = CreateJsonRequest(RemoteServiceUri + "lobby/tierv2/info");
            var httpResponse = await ApiRequestManager.SendRequest(request);
            return httpResponse.ToUniformResponse<List<TierInfo>>().Data;
        }

        /// <summary>
        /// Same endpoint as GetTiersInfo, returning the wrapper instead of only the list.
        /// </summary>
        public async Task<UniformResponse<List<TierInfo>>> GetTiersInfoSafe()
        {
            var apiRequest = CreateJsonRequest(RemoteServiceUri + "lobby/tierv2/info");
            var httpResponse = await ApiRequestManager.SendRequest(apiRequest);
            return httpResponse.ToUniformResponse<List<TierInfo>>();
        }

        public async Task UpdateUserInfo(string first, string last, string city, string country, int friendsCount,
            bool isPageLiked, string email, int gender)
        {
            var updateUserInfo = CreateJsonRequest(GetUri("update_user_info"));

            updateUserInfo.WithFormPost("first_name", first);
            updateUserInfo.WithFormPost("last_name", last);
            updateUserInfo.WithFormPost("city", city);
            updateUserInfo.WithFormPost("country", country);
            // Numeric fields are turned into strings here, and the liked flag is sent as "1" or
            // "0" rather than as a bool.
            updateUserInfo.WithFormPost("friends_count", friendsCount.ToString());
            updateUserInfo.WithFormPost("page_liked", isPageLiked ? "1" : "0");
            updateUserInfo.WithFormPost("email", email);
            updateUserInfo.WithFormPost("gender", gender.ToString());

            await ApiRequestManager.SendRequest(updateUserInfo);
        }

        public async Task UpdateMobileUserInfo(string supplierId, string vendorId)
        {
            var updateUserInfo = CreateJsonRequest(GetUri("update_mobile_user_info"));
            // These two ids go as custom params, unlike the form fields of UpdateUserInfo.
            updateUserInfo.WithCustomParam("supplierId", supplierId);
            updateUserInfo.WithCustomParam("vendorId", vendorId);

            await ApiRequestManager.SendRequest(updateUserInfo);
        }

        public async Task<IReadOnlyList<UserHighscore>> GetHighscores(IEnumerable<string> ids)
        {
            // Only a single fixed page is fetched: the first 15 entries, starting at offset 0.
            const int count = 15;
            const int offset = 0;

            // The first AddQueryParam adds the path and the master_ids value, e.g. ids "a" and "b"
            // give "a,b"; the chained calls add count and offset to the same query.
            var request = CreateJsonRequest(
                RemoteServiceUri
                    .AddQueryParam("lobby/highscores/targeted", "master_ids", string.Join(",", ids))
                    .AddQueryParam("count", count)
                    .AddQueryParam("offset", offset));

            var httpResponse = await ApiRequestManager.SendRequest(request);
            var responseList = httpResponse.ToUniformResponse<IReadOnlyList<UserHighscore>>().Data;
            return responseList;
        }

        public async Task<IReadOnlyList<string>> GetTodayReceivers()
        {
            // The count is read from the server config on every call, so a changed config value
            // applies from the next call on.
            var count = _appSettings.ServerConfigSource.Get<SocialNetworkConfigSource>().DailyGiftReceiversCount;
            var request = CreateJsonRequest(
                RemoteServiceUri
                    .AddQueryParam("lobby/lotto/today_receivers", "count", count));
            var httpResponse = await ApiRequestManager.SendRequest(request);
            return httpResponse.ToUniformResponse<IReadOnlyList<string>>().Data;
        }

        public async Task<UserMessage[]> GetUserMessages()
        {
            var request = CreateJsonRequest(RemoteServiceUri + "lobby/INBox");

            var httpResponse = await ApiRequestManager.SendRequest(request);
            var response = httpResponse.ToUniformResponse<UserMessage[]>();

            return response.Data;
        }

        public async Task UpdateLastSeenMessage(long messageId)
        {
            var request = CreateJsonRequest(RemoteServiceUri + "lobby/INBox/update");
            // The id is sent as the last message the user has seen.
            request.WithCustomParam("lastSeenMessageId", messageId);

            await ApiRequestManager.SendRequest(request);
        }

        public async Task NotifyServerAboutClientEvent(string eventType)
        {
            var request = CreateJsonRequest(RemoteServiceUri + "common/event");
            request.WithFormPost("eventType", eventType);

            await ApiRequestManager.SendRequest(request);
        }

        public async Task<GetPaymentPageResponse<T>> GetPaymentPage<T>(
            PaymentPageType paymentPageType,
            ScreenResolutionType screenResolutionType,
            IList<KeyValuePair<string, string>> additionalParams,
            bool withSilentReconnect = true)
        {
            // The session's client type maps to exactly one PaymentMethod, whose number fills the
            // last path segment, e.g. an iPad client gives the number of AppleIPad. An unmapped
            // client type throws ArgumentOutOfRangeException here, before any request is sent.
            var paymentOptionTypes = string.Join(",", (int)GetPaymentMethod(_gameSession.Session.ClientType));
            // The path carries three enum numbers in order: page type, screen resolution type,
            // then payment method.
            var url = RemoteServiceUri + $"common/paymentPage/{(int)paymentPageType}/{(int)screenResolutionType}/{paymentOptionTypes}";
            var request = CreateJsonRequest(url);
            // additionalParams may be null; otherwise each pair becomes a form field in list
            // order.
            if (additionalParams != null)
            {
                foreach (var param in additionalParams)
                {
                    request.WithFormPost(param.Key, param.Value);
                }
            }
            // withSilentReconnect is handed through to SendRequest and defaults to true.
            var httpResponse = await ApiRequestManager.SendRequest(request, null, withSilentReconnect);
            return httpResponse.ToUniformResponse<GetPaymentPageResponse<T>>().Data;
        }

        public async Task<UniformResponse<TransactionStatusResponse>> CreateTransaction(
            int paymentPageId, int paymentOptionId, TransactionSourceType transactionSourceType, IList<KeyValuePair<string, string>> additionalParams)
        {
            var url = RemoteServiceUri + "common/v2/createTransaction";
            var request = CreateJsonRequest(url);
            request.WithFormPost("paymentPageId", paymentPageId.ToString());
            request.WithFormPost("paymentOptionId", paymentOptionId.ToString());
            // The source is sent as its enum number, not its name.
            request.WithFormPost("transactionSource", ((int)transactionSourceType).ToString());
            // Extra parameters are added after the three fixed fields.
            if (additionalParams != null)
            {
                foreach (var param in additionalParams)
                {
                    request.WithFormPost(param.Key, param.Value);
                }
            }
            var httpResponse = await ApiRequestManager.SendRequest(request);
            return httpResponse.ToUniformResponse<TransactionStatusResponse>();
        }

        public async Task<TransactionStatusResponse> GetTransactionStatus(string transactionId)
        {
            var request = CreateJsonRequest(RemoteServiceUri + "common/getTransactionStatus");
            request.WithFormPost("transaction_id", transactionId);

            var httpResponse = await ApiRequestManager.SendRequest(request);
            return httpResponse.ToUniformResponse<TransactionStatusResponse>().Data;
        }

        public async Task<TransactionStatusResponse> UpdateTransaction(string transactionId, IDictionary<string, string> storeSpecificParams, bool recoveryFlow)
        {
            var request = CreateJsonRequest(RemoteServiceUri + "common/updateTransaction");
            request.WithFormPost("transaction_id", transactionId);

            // Store-specific values may be null; otherwise each entry becomes its own form field,
            // in the dictionary's enumeration order.
            if (storeSpecificParams != null)
            {
                foreach (var param in storeSpecificParams)
                {
                    request.WithFormPost(param.Key, param.Value);
                }
            }

            // The recoveryFlow field is only added when true; for a normal flow it is absent
            // rather than sent as "0".
            if (recoveryFlow)
            {
                request.WithFormPost("recoveryFlow", "1");
            }

            var httpResponse = await ApiRequestManager.SendRequest(request);
            return httpResponse.ToUniformResponse<TransactionStatusResponse>().Data;
        }

        public async Task<TransactionStatusResponse> CancelTransaction(string transactionId)
        {
            var request = CreateJsonRequest($"{RemoteServiceUri}common/v3/cancelTransaction");

            var httpResponse = await ApiRequestManager.SendRequest(request);
            return httpResponse.ToUniformResponse<TransactionStatusResponse>().Data;
        }

        /// <summary>
        /// Maps each supported client type to its store's payment method, with the standalone
        /// builds sharing the method of their store build. Any other client type throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        static PaymentMethod GetPaymentMethod(ClientType clientType)
        {
            switch (clientType)
            {
                case ClientType.iPhone3:
                case ClientType.iPhone:
                case ClientType.iPhoneStandalone:
                case ClientType.iPhone3Standalone:
                    return PaymentMethod.Apple;
                case ClientType.iPad:
                case ClientType.iPadStandalone:
                    return PaymentMethod.AppleIPad;
                case ClientType.AndroidGoogle:
                case ClientType.AndroidGoogleStandalone:
                    return PaymentMethod.Android;
                case ClientType.AndroidAmazon:
                case ClientType.AndroidAmazonStandalone:
                    return PaymentMethod.AmazonAppStore;
                case ClientType.WindowsPhone:
                case ClientType.WindowsPhoneStandalone:
                    return PaymentMethod.MicrosoftAppStore;
                default:
                    throw new ArgumentOutOfRangeException(nameof(clientType));
            }
        }

        public async Task<LucyGiftCollectResponse> CollectLucyGift()
        {
            var request = CreateJsonRequest(RemoteServiceUri + "/lobby/lotto/lucy_collect");
            var httpResponse = await ApiRequestManager.SendRequest(request);
            return httpResponse.ToUniformResponse<LucyGiftCollectResponse>().Data;
        }

        public async Task<CouponData<IReadOnlyList<Coupon>>> GetGifts()
        {
            // The list of coupons comes wrapped in CouponData and is returned as that wrapper's
            // payload.
            var request = CreateJsonRequest(RemoteServiceUri + "coupon/v2/user_coupons");
            var httpResponse = await ApiRequestManager.SendRequest(request);
            return httpResponse.ToUniformResponse<CouponData<IReadOnlyList<Coupon>>>().Data;
        }

        public async Task<CouponLight> SendGift(CouponType giftType, SocialNetworkUserInfo userProfile, IEnumerable<string> recieversId)
        {
            // giftType is used twice: its name through string interpolation in the path and its
            // enum number as groupId.
            var request = CreateJsonRequest(RemoteServiceUri + $"coupon/v2/send_coupon_v2/{giftType}");
            request.WithCustomParam("receiverIds", recieversId);
            request.WithCustomParam("groupId", (int)giftType);
            // The sender's first and last names are only added when a profile is given; with null,
            // only the receivers and group are sent.
            if (userProfile != null)
            {
                request.WithCustomParam("firstName", userProfile.FirstName);
                request.WithCustomParam("lastName", userProfile.LastName);
            }
            var httpResponse = await ApiRequestManager.SendRequest(request);
            return httpResponse.ToUniformResponse<CouponLight>().Data;
        }
    }
}
