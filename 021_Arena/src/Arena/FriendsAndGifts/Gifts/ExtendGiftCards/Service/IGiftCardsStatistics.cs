/*
 * Declares gift-card statistics. Collected coupons and the purchase state are recorded through
 * setters and read back as flags, Reset is offered to clear them, and totals for taken and
 * remaining gifts are read asynchronously.
 */
using System.Threading.Tasks;
using BRITEVEX.Shared.API.Model.Gifts;

namespace BRITEVEX.Arena.Arena.FriendsAndGifts.Gifts.GiftCardsOffer.Service
{
	public interface IGiftCardsStatistics
	{
		void CollectGiftCard(Coupon coupon);
        void SetPurchased(bool withPayment);
        bool ExtendedWithoutPayment { get; }
		bool ExtendedWithPayment { get; }
		bool CollectedAfterPurchase { get; }
		void Reset();
		Task<int> NumberOfGiftsTaken();
		Task<double> CoinsReceivedFromGifts();
		Task<int> GiftCardsLeft();
		Task<double> GiftCardsWorthLeft();
	}
}
