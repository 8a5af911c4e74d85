/*
 * Gift and coupon client contract covering fetching, sending, collecting and claiming coupons,
 * card options, user setting toggles and sharing coupons. Two members have default bodies that
 * implementers may replace.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using BRITEVEX.Shared.API.Model.Gifts;
using BRITEVEX.Shared.Gifts.Model.Sharings;
using SYDENOR.Common.SocialNetwork;
using SocialNetwork.Features;

namespace BRITEVEX.Shared.API
{
    public interface IGiftApi
    {
        Task<Coupon[]> GetGifts(bool useCache);

        /// <summary>
        /// The default calls GetGifts with useCache false and wraps the array in CouponData. A null
        /// result becomes an empty array, and null is passed as the second argument.
        /// </summary>
        async Task<CouponData<IReadOnlyList<Coupon>>> GetGifts()
        {
            var gifts = await GetGifts(false).ConfigureAwait(false);
            return new CouponData<IReadOnlyList<Coupon>>(gifts ?? new Coupon[0], null);
        }

        Task<GetUserStatsResponse> GetTodayReceivers();

        Task<LucyGiftCollectResponse> CollectLucyGift();

        Task<CouponLight> SendGift(int giftType, SocialNetworkUser userProfile, IEnumerable<string> recieversId);

        /// <summary>
        /// The default drops data and forwards to SendGift. LobbyApi supplies its own body, which
        /// does send data.
        /// </summary>
        Task<CouponLight> SendGiftWithData(int giftType, SocialNetworkUser userProfile, IEnumerable<string> recieversId, int[] data)
        {
            return SendGift(giftType, userProfile, recieversId);
        }

        Task<CollectedCouponInfo> CollectGift(string token);

        Task<CollectAllGiftsResponse> CollectAllGifts();

        Task<GainResponse> GainGift(string couponToken);

        Task<GainAllCoinsResponse> GainAllCoins();

        Task<GetCardOptionsResponse> GetCardOptions(GiftAfterPurchasePaymentId paymentId, long[] paymentOptionIds);

        Task<UserStatsSettings> SetSettingsValueByName(string settingsName, bool value);

        Task<CouponLight> CollectCouponPromoCode(string couponToken);

        Task<CreateShareGiftResponse> CreateSharingVsGift(SharingEvent sharingEvent);

        Task<CouponLight> CreateSharingCoupon(CouponType couponType, SocialNetworkUserInfo userProfile);
    }
}
