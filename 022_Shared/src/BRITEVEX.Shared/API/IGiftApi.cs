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

        // The user's coupons with the day's collect counters, as the arena's bottom panel and gifts popup read them;
        // LobbyApi answers it from the server itself, other gift apis from their own list (no counters).
        async Task<CouponData<IReadOnlyList<Coupon>>> GetGifts()
        {
            var gifts = await GetGifts(false).ConfigureAwait(false);
            return new CouponData<IReadOnlyList<Coupon>>(gifts ?? new Coupon[0], null);
        }

        Task<GetUserStatsResponse> GetTodayReceivers();

        // Lucy's daily gift, as the arena's gifts popup collects it (LobbyApi's lotto route).
        Task<LucyGiftCollectResponse> CollectLucyGift();

        Task<CouponLight> SendGift(int giftType, SocialNetworkUser userProfile, IEnumerable<string> recieversId);

        // A gift that carries the sender's choice with it (the collectibles cards sent to friends: their card ids);
        // LobbyApi sends the data with the coupon, a gift api that carries none sends the plain gift.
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

        // A wall sharing's gift: the main server names the coupon type an event gives, the coupon server then
        // creates the coupon whose token the post carries.
        Task<CreateShareGiftResponse> CreateSharingVsGift(SharingEvent sharingEvent);

        Task<CouponLight> CreateSharingCoupon(CouponType couponType, SocialNetworkUserInfo userProfile);
    }
}
