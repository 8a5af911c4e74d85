/*
 * Declares a holder for one payment-page option model, read through Model and replaced by
 * SetModel.
 */
using PaymentPageTemplate.API.Model;

namespace BRITEVEX.Arena.Arena.FriendsAndGifts.Gifts.GiftCardsOffer.Storage
{
	public interface IExtendGiftCardsStorage
	{
		PaymentPageTemplateOptionModel Model { get; }
		void SetModel(PaymentPageTemplateOptionModel model);
	}
}
