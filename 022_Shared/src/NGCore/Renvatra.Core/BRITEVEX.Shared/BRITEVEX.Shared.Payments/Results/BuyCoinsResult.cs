/*
 * Coins purchase result that adds the purchased coin quantity to the shared result fields.
 */
namespace BRITEVEX.Shared.Payments.Results
{
    public class BuyCoinsResult : BuyResultBase
    {
        public long PurchasedAmount;
    }
}
