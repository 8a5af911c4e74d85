using System.Collections.Generic;
using System.Threading.Tasks;
using BRITEVEX.Shared.API.Model.Gifts;
using SocialNetwork.Features;

namespace BRITEVEX.Shared.API
{
    public interface IGiftApi
    {
        Task<Coupon[]> GetGifts(bool useCache);

        Task<GetUserStatsResponse> GetTodayReceivers();

        Task<CouponLight> SendGift(int giftType, SocialNetworkUser userProfile, IEnumerable<string> recieversId);

        Task<CollectedCouponInfo> CollectGift(string token);

        Task<CollectAllGiftsResponse> CollectAllGifts();

        Task<GainResponse> GainGift(string couponToken);

        Task<GainAllCoinsResponse> GainAllCoins();

        Task<GetCardOptionsResponse> GetCardOptions(GiftAfterPurchasePaymentId paymentId, long[] paymentOptionIds);

        Task<UserStatsSettings> SetSettingsValueByName(string settingsName, bool value);

        Task<CouponLight> CollectCouponPromoCode(string couponToken);
    }
}
