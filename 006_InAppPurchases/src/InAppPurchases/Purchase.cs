using System.Collections.Generic;
using System.Text;

namespace InAppPurchases
{
    // ReSharper disable InconsistentNaming

    public enum PaymentError
    {
        None                        = 0,
        ProductIsUnfulfilled        = 1,    // течем попытаться выполнить покупку, когда есть необработанные записи

        PurchaseFailedWithException = 2,    // произошёл exception во время выполнения PurchaseService<T>.Purchase
        VerifyFailedWithException   = 3,    // произошёл exception во время выполнения Purchase.Verify 

        InternalError = VerifyFailedWithException,
    }

    public enum PaymentWarning
    {
        None,
        
        FulfillFailed,                      // посылка Fullfill вернула false
        FulfillFailedWithException,         // посылка Fullfill привела к exception 
        CheckIsFullfilledError,             // запрос о том, завершена ли обработка транзакции привел к exception
        ProductIsUnfulfilled,               // есть записи о продукте, выполнение которого закончилось не полностью

        AlreadyProvided,                    // загрузка статуса верификации показала, что такой продукт уже был доставлен 

        TransactionDuplicated = AlreadyProvided,
        AlreadyProvidedOnBank = AlreadyProvided,
    }

    public enum VerifyStatus
    {
        NotVerified,                        // verification is not started, or payment is not verified yet (waiting for verification result)
        NeedRetry,                          // retry verification 
        Verified,                           // verified - send payment to the client
        Unrecoverable,                      // unrecoverable error - store payment info without any further actions  

        Success = Verified,
        Fail = Unrecoverable,

        Ok = Verified,
        NeedRepeat = NeedRetry,
        IN_PROGRESS = NeedRetry,
        VerificationFailed = Unrecoverable,
        FAIL = Unrecoverable,
        Failed = Unrecoverable,
        Provided = Verified,
        InvalidReceipt = Unrecoverable,
        UnVerified = NotVerified,
        PurchaseWasAlreadyConsumed = Unrecoverable, // value chosen
        NotSent = NotVerified,
    }

    public enum PurchaseStatus
    {
        UserCanceled,
        Purchased,
        Failed,

        Succeeded = Purchased,
        Canceled = UserCanceled,
        Successful = Purchased,

        Ok = Purchased,
        Cancelled = UserCanceled,
        Completed = Purchased,
        Saved = Purchased, // value chosen
        Success = Purchased,
        COMPLETED = Purchased,

        // value chosen
        Processing = 3,
    }

    public enum PurchaseError
    {
        None,

        // in app purchase service startup  

        ProductIsUnfulfilled,
        PaymentsRestricted,

        // in-app internal

        GooglePlayStoreOutdated,
        GooglePlayStoreError,

        AppStoreProductRequestError,
        AppStorePurchaseError,
        AppStorePurchaseUnknownError,

        AmazonStorePurchaseFailed,
        AmazonStorePurchaseInvalidSku,
        AmazonStorePurchaseNotSupported,

        BillingUnavailable,
        AlreadyPurchased,
        UnexpectedError,

        IabNotReady,
        PaymentRewardFailed, // value chosen

        NONE = None,
        PAYMENT_NOT_ALLOWED = PaymentsRestricted,
        UNKNOWN_ERROR = UnexpectedError,
        GOOGLE_BILLING_UNAVAILBLE = BillingUnavailable,
        ERROR_ON_PURCHASE_FLOW = GooglePlayStoreError,
        IAB_NOT_READY = IabNotReady,
    }

    public abstract class Purchase
    {
        public string ProductName;

        public PurchaseStatus Status;
        public PurchaseError  Error;
        public string         ErrorDescription;

        public virtual PurchaseType PurchaseType { get { return PurchaseType.Unknown; } }
        public virtual bool IsValid { get { return Error == PurchaseError.None; } }

        #region Equality & visualization

        public abstract string[] GetUniqueKeys();
        public abstract IDictionary<string, string> GetValues();

        public virtual bool IsSame(Purchase other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            var uk = GetUniqueKeys();
            var me = GetValues();
            var it = other.GetValues();

            for (var i = 0; i < uk.Length; i++)
            {
                var k = uk[i];

                if (!me.ContainsKey(k) || !it.ContainsKey(k) || !string.Equals(me[k], it[k]))
                {
                    return false;
                }
            }

            return true;
        }

        public virtual void Update(Purchase other)
        {
        }

        public override string ToString()
        {
            var sb = new StringBuilder();

            sb.AppendFormat("ProductName: {0}", ProductName);
            sb.AppendFormat(", PurchaseStatus: {0}", Status);

            if (Error != PurchaseError.None)
            {
                sb.AppendFormat(", Error: {0}", Error);

                if (!string.IsNullOrEmpty(ErrorDescription))
                {
                    sb.AppendFormat(", ErrorDescription: \"{0}\"", ErrorDescription);
                }
            }

            return sb.ToString();
        }

        #endregion
    }
}
