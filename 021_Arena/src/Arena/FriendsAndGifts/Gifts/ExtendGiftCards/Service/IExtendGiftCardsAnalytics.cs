/*
 * Declares analytics for extending gift cards. Two setters supply context, the gems offer number
 * and a transaction id, and send methods report each outcome.
 */
namespace BRITEVEX.Arena.Arena.FriendsAndGifts.Gifts.GiftCardsOffer.Service
{
	public interface IExtendGiftCardsAnalytics
	{
		void SetGemsOfferNumber(int number);
		void SetTransactionId(string transactionId);
		void SendLeaveWithoutPurchase();
		void SendTakeGiftsWithoutPurchase();
		void SendTakeGiftsAfterPurchase();
		void SendLeavePageAfterPurchase();
		void SendIgnoreGemsPaymentPage();
		void SendIgnoreOutOfGems();
	}
}
