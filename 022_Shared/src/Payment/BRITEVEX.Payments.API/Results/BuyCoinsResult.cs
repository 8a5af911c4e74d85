/*
 * Coins purchase outcome adding purchased amount, option ids and additional info to the base
 * fields; Empty is one shared mutable instance.
 */
using BRITEVEX.Payments.API.Model.TransactionStatus;

namespace BRITEVEX.Payments.API.Model.Result
{
    public class BuyCoinsResult : BuyResultBase
    {
        public double PurchasedAmount;
        public long PaymentAttributeId;
        public int PaymentOptionId;
        public TransactionAdditionalInfo AdditionalInfo;

        public static readonly BuyCoinsResult Empty = new BuyCoinsResult();
    }
}
