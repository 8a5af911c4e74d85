/*
 * Data shapes for the transaction flow: the ticket and status returned on creation, a status query
 * keyed by that ticket, and the full status reply with payment ids, cost and purchase details.
 */
namespace BRITEVEX.Shared.Payments.Model
{
    public class CreateTransactionResponse
    {
        public string transactionTicket;
        public string status;
    }
    
    public class GetTransactionStatusRequest
    {
        /// <summary>
        /// Unlike the const versions in the request classes, this is a readonly instance field, so
        /// every instance holds its own copy.
        /// </summary>
        public readonly string apiVersion = "2.0";
        public string userId;
        public string sessionId;
        public string transactionTicket;
    }

    public class TransactionStatusResponse
    {
        public string status;
        public string transactionTicket;
        public string message;
        /// <summary>
        /// Nullable, so a reply can leave the source type absent instead of reporting zero.
        /// </summary>
        public int? transactionSourceTypeId;
        public int paymentPageId;
        public int paymentOptionId;
        public int skuId;
        public string userId;
        public double cost;
        public int paymentPageTypeId;
        public PurchaseSpecificInfo purchaseSpecificInfo;
    }
}
