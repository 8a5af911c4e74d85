/*
 * Wraps a gift API and forwards every call to it unchanged except GetGifts. GetGifts asks the
 * inner API for coupons, then drops the gift-after-purchase group when the settings report coupons
 * as disabled. The settings object is read on every GetGifts call, so a change to it applies from
 * the next fetch without rebuilding the decorator. Every other call, including card options for
 * gift-after-purchase payments, passes through whatever the setting says.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SYDENOR.Common.Env;
using SYDENOR.Common.Model;
using BRITEVEX.Shared.API.Model.Gifts;
using BRITEVEX.Shared.Settings;
using SocialNetwork.Features;

namespace BRITEVEX.Shared.API
{
    /// <summary>
    /// Only GetGifts adds behaviour; the other members are straight delegations to _giftApi.
    /// </summary>
    public class GiftAfterPurchaseIGiftApiDecorator : IGiftApi
    {
        private IGiftApi _giftApi;
        private GiftAfterPurchaseSettings _settings;


        public GiftAfterPurchaseIGiftApiDecorator(IGiftApi giftApi, GiftAfterPurchaseSettings settings)
        {
            _giftApi = giftApi;
            _settings = settings;
        }


        public async Task<Coupon[]> GetGifts(bool useCache)
        {
            // ConfigureAwait(false) lets the filtering continue off the caller's synchronization
            // context. The inner call is expected to return a non-null array, because the filter
            // below enumerates it.
            var gifts = await _giftApi.GetGifts(useCache).ConfigureAwait(false);
            // When coupons are enabled, the inner array is returned as is, without copying.
            if (_settings.IsCouponsEnabled) 
                return gifts;

            // Keeps coupons whose groupId differs from GiftAfterPurchase.Id (7). For example,
            // coupons with groups 1, 7 and 6 come back as only the group 1 and 6 coupons, in a new
            // array.
            return gifts.Where(c => c.groupId != CouponGroupKind.GiftAfterPurchase.Id).ToArray();
        }

        public Task<GetUserStatsResponse> GetTodayReceivers()
        {
            return _giftApi.GetTodayReceivers();
        }

        public Task<LucyGiftCollectResponse> CollectLucyGift()
        {
            return _giftApi.CollectLucyGift();
        }

        public Task<CouponLight> SendGift(int giftType, SocialNetworkUser userProfile, IEnumerable<string> recieversId)
        {
            return _giftApi.SendGift(giftType, userProfile, recieversId);
        }

        public Task<CouponLight> SendGiftWithData(int giftType, SocialNetworkUser userProfile, IEnumerable<string> recieversId, int[] data)
        {
            return _giftApi.SendGiftWithData(giftType, userProfile, recieversId, data);
        }

        public Task<CollectedCouponInfo> CollectGift(string token)
        {
            return _giftApi.CollectGift(token);
        }

        public Task<CollectAllGiftsResponse> CollectAllGifts()
        {
            return _giftApi.CollectAllGifts();
        }

        public Task<GainResponse> GainGift(string couponToken)
        {
            return _giftApi.GainGift(couponToken);
        }

        public Task<GainAllCoinsResponse> GainAllCoins()
        {
            return _giftApi.GainAllCoins();
        }

        /// <summary>
        /// Card options are fetched regardless of IsCouponsEnabled; the flag only affects the
        /// GetGifts listing.
        /// </summary>
        public Task<GetCardOptionsResponse> GetCardOptions(GiftAfterPurchasePaymentId paymentId, long[] paymentOptionIds)
        {
            return _giftApi.GetCardOptions(paymentId, paymentOptionIds);
        }

        public Task<UserStatsSettings> SetSettingsValueByName(string settingsName, bool value)
        {
            return _giftApi.SetSettingsValueByName(settingsName, value);
        }

        public Task<CouponLight> CollectCouponPromoCode(string couponToken)
        {
            return _giftApi.CollectCouponPromoCode(couponToken);
        }

        public Task<CreateShareGiftResponse> CreateSharingVsGift(BRITEVEX.Shared.Gifts.Model.Sharings.SharingEvent sharingEvent)
        {
            return _giftApi.CreateSharingVsGift(sharingEvent);
        }

        public Task<CouponLight> CreateSharingCoupon(CouponType couponType, SYDENOR.Common.SocialNetwork.SocialNetworkUserInfo userProfile)
        {
            return _giftApi.CreateSharingCoupon(couponType, userProfile);
        }
    }
}
