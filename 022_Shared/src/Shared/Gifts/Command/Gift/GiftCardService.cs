/*
 * Checks collectible card gifts against a send limit. The first check refreshes coupon stats and
 * caches the sent count in the shared storage. Later checks reuse that cached count, and each send
 * adds to it locally without another refresh.
 */
using System.Threading.Tasks;
using BRITEVEX.Shared.API.Model.Gifts;
using BRITEVEX.Shared.Gifts.Facade;

namespace BRITEVEX.Shared.Gifts.Command.Gift
{
    internal class GiftCardService : IGiftCardService
    {
        private readonly GiftManager _giftManager;
        private readonly IUserCouponStatsService _couponStatsService;
        private readonly IGiftCardUserStatsStorage _storage;

        public GiftCardService(GiftManager giftManager, IUserCouponStatsService userCouponStatsService, IGiftCardUserStatsStorage storage)
        {
            _giftManager = giftManager;
            _couponStatsService = userCouponStatsService;
            _storage = storage;
        }

        public async Task<bool> LimitReached()
        {
            // Only the first call refreshes, because nothing in this class resets
            // UserStatsReceived.
            if (!_storage.UserStatsReceived)
            {
                await _couponStatsService.Refresh();
                _storage.UserStatsReceived = true;
                _storage.CardsSent = _couponStatsService.GetSentStatus(CouponKind.CollectiblesCard);
            }

            // The limit is read again on every call. For example, with 4 sent and a limit of 5
            // this returns false; after one more recipient the count is 5, 5 >= 5, and it returns
            // true.
            return _storage.CardsSent >= _couponStatsService.GetSendLimit(CouponKind.CollectiblesCard);
            
        }

        public async Task SendCards(string[] friendIds, int[] cardIds)
        {
            await _giftManager.SendGiftWithData(CouponKind.CollectiblesCard, friendIds, cardIds);
            // The count grows by one per recipient, whatever the length of cardIds. If
            // SendGiftWithData throws, no count is added.
            _storage.CardsSent += friendIds.Length;
        }
    }
}
