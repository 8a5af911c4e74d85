/*
 * Immutable ITransactionStatusModel built from a flat status response: the constructor copies
 * every value into a private readonly field, and each property returns its field unchanged.
 * TransactionAdditionalInfo is a small flag holder that status responses and buy results
 * reference. The only logic is TryGetTransactionSourceType, which turns the nullable numeric
 * source type id into a TransactionSourceType value.
 */
namespace BRITEVEX.Payments.API.Model.TransactionStatus
{
    public class TransactionAdditionalInfo
    {
        public bool mgapAvailable;
    }

    public class TransactionStatusModel : ITransactionStatusModel
    {
        private readonly string _status;
        private readonly string _transactionTicket;
        private readonly string _message;
        private readonly TransactionAdditionalInfo _additionalInfo;
        private readonly PurchaseSpecificInfo _purchaseSpecificInfo;
        private readonly int _paymentPageTypeId;
        private readonly double _cost;
        private readonly string _userId;
        private readonly long _srPoints;
        private readonly int _skuId;
        private readonly int _paymentPageAttributeId;
        private readonly int _paymentOptionId;
        private readonly int? _transactionSourceTypeId;
        private readonly int _paymentPageId;

        /// <summary>
        /// paymentPageId comes after paymentOptionId and before transactionSourceTypeId here,
        /// unlike the field order; many neighbouring parameters are ints, so swapping two of them
        /// still compiles, and callers such as TransactionStatusModelBuilder.Build must keep this
        /// exact order.
        /// </summary>
        public TransactionStatusModel(string status, string transactionTicket, string message, TransactionAdditionalInfo additionalInfo, PurchaseSpecificInfo purchaseSpecificInfo,
            int paymentPageTypeId, double cost, string userId, long srPoints, int skuId, int paymentPageAttributeId, int paymentOptionId,int paymentPageId, int? transactionSourceTypeId)
        {
            _status = status;
            _transactionTicket = transactionTicket;
            _message = message;
            _additionalInfo = additionalInfo;
            _purchaseSpecificInfo = purchaseSpecificInfo;
            _paymentPageTypeId = paymentPageTypeId;
            _cost = cost;
            _userId = userId;
            _srPoints = srPoints;
            _skuId = skuId;
            _paymentPageAttributeId = paymentPageAttributeId;
            _paymentOptionId = paymentOptionId;
            _transactionSourceTypeId = transactionSourceTypeId;
            _paymentPageId = paymentPageId;
        }

        public string Status => _status;
        public string TransactionTicket => _transactionTicket;
        public string Message => _message;
        public int? TransactionSourceTypeId => _transactionSourceTypeId;
        public int PaymentPageId => _paymentPageId;
        public int PaymentOptionId => _paymentOptionId;
        public int PaymentPageAttributeId => _paymentPageAttributeId;
        public int SkuId => _skuId;
        public long SrPoints => _srPoints;
        public string UserId => _userId;
        public double Cost => _cost;
        public int PaymentPageTypeId => _paymentPageTypeId;
        public PurchaseSpecificInfo PurchaseSpecificInfo => _purchaseSpecificInfo;
        public TransactionAdditionalInfo AdditionalInfo => _additionalInfo;


        /// <summary>
        /// Sets the out value to the enum default first, so it is defined even on failure, and
        /// returns false when the id is null. Otherwise the number is formatted as text and given
        /// to Enum.TryParse, which accepts numeric strings, so any integer succeeds even without a
        /// matching named member: id 7 yields true and (TransactionSourceType)7.
        /// </summary>
        public bool TryGetTransactionSourceType(out TransactionSourceType transactionSourceType)
        {
            transactionSourceType = default(TransactionSourceType);

            return TransactionSourceTypeId != null && System.Enum.TryParse(TransactionSourceTypeId.ToString(), out transactionSourceType);
        }
    }
}
