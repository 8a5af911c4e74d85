/*
 * Tracks the gift cards collected and whether the gift limit was extended, either with gems bought
 * from an offer or without. Every newly collected coupon is remembered. Coupons collected after an
 * extension are also kept in a separate list, which feeds the taken count and the coin sum. Reset
 * clears the flags and that list but keeps the full collected list, so cards already collected
 * stay excluded from the counts of cards left.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BRITEVEX.Arena.Arena.FriendsAndGifts.Gifts.Controller;
using BRITEVEX.Shared.API;
using BRITEVEX.Shared.API.Model.Gifts;

namespace BRITEVEX.Arena.Arena.FriendsAndGifts.Gifts.GiftCardsOffer.Service
{
    public class GiftCardStatistics : IGiftCardsStatistics
    {
        private readonly IGiftApi _giftApi;

        private bool _extendedWithoutPayment;
        private bool _extendedWithPayment;

        private List<Coupon> _collectedCoupons = new List<Coupon>();
        private List<Coupon> _collectedAfterPurchase = new List<Coupon>();

        public bool ExtendedWithPayment => _extendedWithPayment;

        public bool ExtendedWithoutPayment => _extendedWithoutPayment;

        public bool CollectedAfterPurchase { get; private set; }

        public GiftCardStatistics(IGiftApi giftApi)
        {
            _giftApi = giftApi;
        }

        /// <summary>
        /// Keeps only gifts of the GiftAfterPurchase group; with filtering on, it also drops any
        /// card whose token matches a collected coupon.
        /// </summary>
        private async Task<Coupon[]> GetSupportedGiftCards(bool useCache, bool filterCollected)
        {
            var gifts = await _giftApi.GetGifts(useCache).ConfigureAwait(false);
            var cards = gifts.Where(c => c.groupId == CouponGroupKind.GiftAfterPurchase.Id).ToArray();
            if (!filterCollected)
                return cards;
            return cards.Where(p => _collectedCoupons.FirstOrDefault(collected => p.token == collected.token) == null).ToArray();
        }

        public void CollectGiftCard(Coupon coupon)
        {
            var comparer = new GiftsPopupController.CouponComparer();
            // CouponComparer decides duplicates; a coupon that compares equal to one already
            // collected is ignored entirely.
            if (_collectedCoupons.All(p => comparer.Compare(p, coupon) != 0))
            {
                _collectedCoupons.Add(coupon);
                // Coupons also count toward the after-purchase statistics once either extension
                // flag is set.
                if (_extendedWithoutPayment || _extendedWithPayment)
                {
                    CollectedAfterPurchase = true;
                    _collectedAfterPurchase.Add(coupon);
                }
            }
        }

        public void SetPurchased(bool withPayment)
        {
            if(withPayment)
                _extendedWithPayment = true;
            else
                _extendedWithoutPayment = true;
        }

        public void Reset()
        {
            CollectedAfterPurchase = false;
            _extendedWithoutPayment = false;
            _extendedWithPayment = false;
            _collectedAfterPurchase.Clear();
        }

        public Task<int> NumberOfGiftsTaken()
        {
            return Task.FromResult(_collectedAfterPurchase.Count);
        }

        public Task<double> CoinsReceivedFromGifts()
        {
            // Sums quantity over after-purchase coupons; for example, quantities 10 and 5 give 15.
            return Task.FromResult(_collectedAfterPurchase.Sum(p => p.quantity));
        }

        public async Task<int> GiftCardsLeft()
        {
            // Both remaining-card methods use the cached gift list, filtered by collected tokens.
            var items = await GetSupportedGiftCards(true, true);
            return items.Length;
        }

        public async Task<double> GiftCardsWorthLeft()
        {
            var items = await GetSupportedGiftCards(true, true);
            return items.Sum(p => p.quantity);
        }
    }
}
