/*
 * Enum with two explicit values, 1 and 2, for gift-after-purchase payment ids.
 */
namespace BRITEVEX.Shared.API
{
    public enum GiftAfterPurchasePaymentId
    {
        PersonalOffer = 1,
        Coins = 2,
    }
}
