/*
 * Flat transaction status payload that TransactionStatusModelBuilder.Build consumes;
 * transactionSourceTypeId is nullable, so an absent source type stays distinct from 0, while the
 * other numeric fields default to zero.
 */
namespace BRITEVEX.Payments.API.Model.TransactionStatus
{
    public class TransactionStatusResponseDto
    {
        public string status;
        public string transactionTicket;
        public string message;

        public int? transactionSourceTypeId;
        public int paymentPageId;
        public int paymentOptionId;
        public int paymentPageAttributeId;
        public int skuId;
        public long srPoints;
        public string userId;
        public double cost;
        public int paymentPageTypeId;

        public PurchaseSpecificInfo purchaseSpecificInfo;
        public TransactionAdditionalInfo additionalInfo;
    }
}
