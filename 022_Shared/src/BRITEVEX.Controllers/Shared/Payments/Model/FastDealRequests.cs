/*
 * Request bodies for creating a payment transaction and fetching a payment page, each carrying a
 * version string plus user and session ids alongside numeric page, option and resolution ids.
 */
namespace BRITEVEX.Shared.Payments.Model
{
    public class CreateTransactionRequest
    {
        /// <summary>
        /// As a const, apiVersion belongs to the type rather than to each instance.
        /// </summary>
        public const string apiVersion = "2.0";
        public string userId;
        public string sessionId;
        public int paymentPageId;
        public int paymentOptionId;
        public int transactionSourceTypeId;
        public int inAppId;
        public int gameId;
        public int gameSubId;
    }

    public class GetPaymentPageRequest
    {
        public const string apiVersion = "2.0";
        public string userId;
        public string sessionId;
        public int paymentPageType;
        public int screenResolutionId;
        public string paymentPageHash;
    }
}
