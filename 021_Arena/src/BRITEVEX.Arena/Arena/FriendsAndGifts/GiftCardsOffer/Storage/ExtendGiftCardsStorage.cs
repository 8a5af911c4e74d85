/*
 * Holds one payment option model in memory; Model stays null until SetModel is called, and each
 * call replaces the previous model.
 */
using PaymentPageTemplate.API.Model;

namespace BRITEVEX.Arena.Arena.FriendsAndGifts.Gifts.GiftCardsOffer.Storage
{
  public class ExtendGiftCardsStorage : IExtendGiftCardsStorage
  {
    public PaymentPageTemplateOptionModel Model { get; private set; }

    public void SetModel(PaymentPageTemplateOptionModel model)
    {
      Model = model;
    }
  }
}
