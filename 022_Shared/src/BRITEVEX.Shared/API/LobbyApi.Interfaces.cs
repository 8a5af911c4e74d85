/*
 * Implements the payment, gift and contest interfaces on LobbyApi: each call builds a
 * JsonApiRequest, sends it through ApiRequestManager and converts the reply with JsonApiResponse.
 * Payment calls use GetUri with common paths and tag replies with PaymentJsonRpc. Gift calls
 * append coupon/v2 paths to RemoteServiceUri. Fetched coupons are cached in _gifts, and the
 * collect calls drop that cache. Contest requests pass through MakeContestRequest, which sets or
 * clears the maintenance flag and reports each change on the game thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SocialNetwork.Features;
using ApiCommunication.Network;
using BRITEVEX.Payments.API.Model.TransactionStatus;
using BRITEVEX.Payments.API.Model.TransactionStatus.V3;
using BRITEVEX.Shared.API.Infra;
using BRITEVEX.Shared.API.Model.Gifts;
using BRITEVEX.Tournamania.API.Contest.Dto;
using PaymentMethod = BRITEVEX.Payments.API.Model.PaymentMethod;
using SessionTokenResponse = BRITEVEX.Payments.API.Model.SessionTokenResponse;

namespace BRITEVEX.Shared.API
{
    public partial class LobbyApi
    {
        /// <summary>
        /// RPC address attached to every status and update reply; its first argument is null.
        /// </summary>
        static readonly RpcAddress PaymentJsonRpc = new RpcAddress(null, "common");

        /// <summary>
        /// Null means nothing is cached, so GetGifts(true) will fetch.
        /// </summary>
        Coupon[] _gifts;

        /// <summary>
        /// Only Data is returned. A failed reply is not raised unless its code is -702 or -16,
        /// which ToUniformResponse throws.
        /// </summary>
        public async Task<SessionTokenResponse> GetSessionToken()
        {
            var httpResponse = await ApiRequestManager.SendRequest(CreateJsonRequest(GetUri("common/sessionToken"), true));
            return httpResponse.ToUniformResponse<SessionTokenResponse>().Data;
        }

        /// <summary>
        /// Explicit implementation, reachable only through IPaymentServiceApi. Errors stay inside
        /// the returned ApiResponse except the two codes that throw.
        /// </summary>
        async Task<ApiResponse<TransactionStatusResponseDto>> IPaymentServiceApi.GetTransactionStatus(string transactionId)
        {
            var request = CreateJsonRequest(GetUri("common/getTransactionStatus"));
            request.WithFormPost("transaction_id", transactionId);
            var httpResponse = await ApiRequestManager.SendRequest(request);
            return httpResponse.ToApiResponse<TransactionStatusResponseDto>(PaymentJsonRpc);
        }

        async Task<ApiResponse<TransactionStatusResponseDto>> IPaymentServiceApi.UpdateTransaction(string transactionId, PaymentMethod paymentMethod,
            IDictionary<string, string> storeSpecificParams, bool recoveryFlow, TimeSpan timeout)
        {
            var request = TransactionUpdate("common/updateTransaction", transactionId, paymentMethod, storeSpecificParams, recoveryFlow);
            var httpResponse = await ApiRequestManager.SendRequest(request, timeout);
            return httpResponse.ToApiResponse<TransactionStatusResponseDto>(PaymentJsonRpc);
        }

        public async Task<ApiResponse<TransactionStatusResponseDtoV3>> GetTransactionStatusV3(string transactionId)
        {
            var request = CreateJsonRequest(GetUri("common/v3/getTransactionStatus"));
            request.WithFormPost("transaction_id", transactionId);
            var httpResponse = await ApiRequestManager.SendRequest(request);
            return httpResponse.ToApiResponse<TransactionStatusResponseDtoV3>(PaymentJsonRpc);
        }

        /// <summary>
        /// Builds the same form as the older update and adds paymentTypeId, so the default sends
        /// paymentTypeId=1 after any store parameters.
        /// </summary>
        public async Task<ApiResponse<TransactionStatusResponseDtoV3>> UpdateTransactionV3(string transactionId, PaymentMethod paymentMethod,
            IDictionary<string, string> storeSpecificParams, bool recoveryFlow, TimeSpan timeout, int paymentTypeId = 1)
        {
            var request = TransactionUpdate("common/v3/updateTransaction", transactionId, paymentMethod, storeSpecificParams, recoveryFlow);
            request.WithFormPost("paymentTypeId", paymentTypeId.ToString());
            var httpResponse = await ApiRequestManager.SendRequest(request, timeout);
            return httpResponse.ToApiResponse<TransactionStatusResponseDtoV3>(PaymentJsonRpc);
        }

        /// <summary>
        /// Sends only transaction_id, with no payment method or store parameters.
        /// </summary>
        public async Task<ApiResponse<TransactionStatusResponseDtoV3>> UpdateInternalTransaction(string transactionId, TimeSpan timeout)
        {
            var request = CreateJsonRequest(GetUri("common/v3/updateInternalTransaction"));
            request.WithFormPost("transaction_id", transactionId);
            var httpResponse = await ApiRequestManager.SendRequest(request, timeout);
            return httpResponse.ToApiResponse<TransactionStatusResponseDtoV3>(PaymentJsonRpc);
        }

        /// <summary>
        /// Builds the shared update form in a fixed order. Example: id abc, a method whose enum
        /// value is 3, one store parameter k=v and recovery on give the fields transaction_id=abc,
        /// paymentMethodId=3, k=v, recoveryFlow=1. A null dictionary adds nothing, and with
        /// recovery off that field is left out.
        /// </summary>
        JsonApiRequest TransactionUpdate(string method, string transactionId, PaymentMethod paymentMethod,
            IDictionary<string, string> storeSpecificParams, bool recoveryFlow)
        {
            var request = CreateJsonRequest(GetUri(method));
            request.WithFormPost("transaction_id", transactionId);
            request.WithFormPost("paymentMethodId", ((int)paymentMethod).ToString());
            if (storeSpecificParams != null)
            {
                foreach (var param in storeSpecificParams)
                {
                    request.WithFormPost(param.Key, param.Value);
                }
            }
            if (recoveryFlow)
            {
                request.WithFormPost("recoveryFlow", "1");
            }
            return request;
        }

        /// <summary>
        /// With useCache set and an array already cached, it returns that array without a request.
        /// Otherwise it fetches, stores the result (an empty array if it is null) and returns it.
        /// </summary>
        public async Task<Coupon[]> GetGifts(bool useCache)
        {
            if (useCache && _gifts != null)
            {
                return _gifts;
            }
            var gifts = await GetGifts();
            _gifts = gifts?.Data?.ToArray() ?? new Coupon[0];
            return _gifts;
        }

        /// <summary>
        /// The path is appended directly to RemoteServiceUri, so that value must end with a
        /// separator.
        /// </summary>
        async Task<GetUserStatsResponse> IGiftApi.GetTodayReceivers()
        {
            var httpResponse = await ApiRequestManager.SendRequest(CreateJsonRequest(RemoteServiceUri + "coupon/v2/user_stats"));
            return httpResponse.ToUniformResponse<GetUserStatsResponse>().Data;
        }

        /// <summary>
        /// The CouponType name of giftType forms the last path segment, while the raw integer goes
        /// in groupId. A number with no named member appears in the path as its digits. The custom
        /// parameters make the body JSON, and the profile names are added only when userProfile is
        /// not null.
        /// </summary>
        public async Task<CouponLight> SendGift(int giftType, SocialNetworkUser userProfile, IEnumerable<string> recieversId)
        {
            var request = CreateJsonRequest(RemoteServiceUri + $"coupon/v2/send_coupon_v2/{(CouponType)giftType}");
            request.WithCustomParam("receiverIds", recieversId);
            request.WithCustomParam("groupId", giftType);
            if (userProfile != null)
            {
                request.WithCustomParam("firstName", userProfile.FirstName);
                request.WithCustomParam("lastName", userProfile.LastName);
            }
            var httpResponse = await ApiRequestManager.SendRequest(request);
            return httpResponse.ToApiResponse<CouponLight>(null).GetResult().Data;
        }

        /// <summary>
        /// Same as SendGift plus a data array; null data is sent as an empty array.
        /// </summary>
        public async Task<CouponLight> SendGiftWithData(int giftType, SocialNetworkUser userProfile, IEnumerable<string> recieversId, int[] data)
        {
            var request = CreateJsonRequest(RemoteServiceUri + $"coupon/v2/send_coupon_v2/{(CouponType)giftType}");
            request.WithCustomParam("receiverIds", recieversId);
            request.WithCustomParam("groupId", giftType);
            request.WithCustomParam("data", data ?? new int[0]);
            if (userProfile != null)
            {
                request.WithCustomParam("firstName", userProfile.FirstName);
                request.WithCustomParam("lastName", userProfile.LastName);
            }
            var httpResponse = await ApiRequestManager.SendRequest(request);
            return httpResponse.ToApiResponse<CouponLight>(null).GetResult().Data;
        }

        /// <summary>
        /// The cache is dropped after sending but before the reply is converted, so it is cleared
        /// even if the conversion throws. If SendRequest throws, the cache is kept.
        /// </summary>
        public async Task<CollectedCouponInfo> CollectGift(string token)
        {
            var request = CreateJsonRequest(RemoteServiceUri + "coupon/v2/collect_coupon", true);
            request.WithCustomParam("couponToken", token);
            var httpResponse = await ApiRequestManager.SendRequest(request);
            _gifts = null;
            return httpResponse.ToApiResponse<CollectedCouponInfo>(null).GetResult().Data;
        }

        /// <summary>
        /// Drops the cached coupons, as CollectGift does.
        /// </summary>
        public async Task<CollectAllGiftsResponse> CollectAllGifts()
        {
            var httpResponse = await ApiRequestManager.SendRequest(CreateJsonRequest(RemoteServiceUri + "coupon/v2/collect_all_coupons", true));
            _gifts = null;
            return httpResponse.ToApiResponse<CollectAllGiftsResponse>(null).GetResult().Data;
        }

        /// <summary>
        /// These four explicit members map the interface names onto ClaimGift, ClaimHourGift,
        /// CreateShareGift and CreateGift.
        /// </summary>
        Task<GainResponse> IGiftApi.GainGift(string couponToken) => ClaimGift(couponToken);

        Task<GainAllCoinsResponse> IGiftApi.GainAllCoins() => ClaimHourGift();

        Task<CreateShareGiftResponse> IGiftApi.CreateSharingVsGift(BRITEVEX.Shared.Gifts.Model.Sharings.SharingEvent sharingEvent) => CreateShareGift(sharingEvent);

        Task<CouponLight> IGiftApi.CreateSharingCoupon(CouponType couponType, SYDENOR.Common.SocialNetwork.SocialNetworkUserInfo userProfile) => CreateGift(couponType, userProfile);

        /// <summary>
        /// paymentId is sent as its integer value, and the option ids go as a JSON array.
        /// </summary>
        public async Task<GetCardOptionsResponse> GetCardOptions(GiftAfterPurchasePaymentId paymentId, long[] paymentOptionIds)
        {
            var request = CreateJsonRequest(RemoteServiceUri + "coupon/v2/card_options");
            request.WithCustomParam("paymentId", (int)paymentId);
            request.WithCustomParam("paymentOptionIds", paymentOptionIds);
            var httpResponse = await ApiRequestManager.SendRequest(request);
            return httpResponse.ToUniformResponse<GetCardOptionsResponse>().Data;
        }

        /// <summary>
        /// The setting name becomes a key of the JSON body; for example, name X with true sends X:
        /// true.
        /// </summary>
        public async Task<UserStatsSettings> SetSettingsValueByName(string settingsName, bool value)
        {
            var request = CreateJsonRequest(RemoteServiceUri + "coupon/v2/user_settings", true);
            request.WithCustomParam(settingsName, value);
            var httpResponse = await ApiRequestManager.SendRequest(request);
            return httpResponse.ToUniformResponse<UserStatsSettings>().Data;
        }

        public async Task<CouponLight> CollectCouponPromoCode(string couponToken)
        {
            var request = CreateJsonRequest(RemoteServiceUri + "coupon/v2/collect_promo_code", true);
            request.WithCustomParam("couponToken", couponToken);
            var httpResponse = await ApiRequestManager.SendRequest(request);
            return httpResponse.ToUniformResponse<CouponLight>().Data;
        }

        /// <summary>
        /// Backed by _isMaintenance, which SwitchMaintenance changes.
        /// </summary>
        public bool IsMaintenance => _isMaintenance;

        /// <summary>
        /// Subscribers are stored in _maintenanceActiveHandler, which SwitchMaintenance invokes.
        /// </summary>
        public event Action<bool> ServerMaintenanceChanged
        {
            add { _maintenanceActiveHandler += value; }
            remove { _maintenanceActiveHandler -= value; }
        }

        public Task<Tuple<ContestResult[], DateTime>> GetContestsList()
        {
            return GetContests();
        }

        /// <summary>
        /// Any completed request clears maintenance. A ServerUnderMaintenanceException sets it and
        /// is rethrown. Other exceptions leave the flag unchanged.
        /// </summary>
        protected async Task<T> MakeContestRequest<T>(RpcAddress rpcAddress, Func<object> requestFunc, bool withSilentReconnect = true) where T : class
        {
            try
            {
                var response = await MakeRequest<T>(rpcAddress, requestFunc, withSilentReconnect).ConfigureAwait(false);
                SwitchMaintenance(false);
                return response;
            }
            catch (ServerUnderMaintenanceException)
            {
                SwitchMaintenance(true);
                throw;
            }
        }

        /// <summary>
        /// The outer check skips marshalling when nothing changes. The inner check repeats the test
        /// on the game thread because the flag may change between queueing and running. This keeps
        /// each flip reported once.
        /// </summary>
        void SwitchMaintenance(bool isMaintenance)
        {
            if (_isMaintenance == isMaintenance)
            {
                return;
            }
            _gameThreadEnvironment.Marshal(() =>
            {
                if (_isMaintenance != isMaintenance)
                {
                    _isMaintenance = isMaintenance;
                    _maintenanceActiveHandler(isMaintenance);
                }
            });
        }
    }
}
