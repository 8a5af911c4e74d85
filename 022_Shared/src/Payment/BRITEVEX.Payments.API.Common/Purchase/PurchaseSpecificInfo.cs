/*
 * Purchase amounts attached to a transaction status; the V3 status model fills only coinsAdded and
 * paymentQuantity.
 */
namespace BRITEVEX.Payments.API.Model
{
    public class PurchaseSpecificInfo
    {
        public double coinsAdded;
        public double currentBalance;
        public double paymentQuantity;
        public int gameSubId;
    }
}
