namespace BRITEVEX.Shared.Payments.Service
{
    public static class TransactionStatus
    {
        public const string InProcess = "IN_PROCESS";

        // status ok, transaction can be offered.
        public const string Ok = "OK";

        // critical error, result may be different, but always will not require retry from client.
        public const string AlreadyProvided = "ALREADY_PROVIDED";

        // critical error, result may be different, but always will not require retry from client.
        public const string InvalidRequest = "INVALID_REQUEST";

        // critical error, result may be different, but always will not require retry from client.
        public const string TransactionRejected = "TRANSACTION_REJECTED";

        // critical error, result may be different, but always will not require retry from client.
        public const string MonetizationFeatureAlreadyPurchased = "MONETIZATION_FEATURE_ALREADY_PURCHASED";

        // critical error, result may be different, but always will not require retry from client.
        public const string MonetizationFeatureUnavailable = "MONETIZATION_FEATURE_UNAVAILABLE";

        // temp error, transact again, as a new transaction.
        public const string NativeTransactionDuplicated = "NATIVE_TRANSACTION_DUPLICATED";

        // critical error, no further actions required.
        public const string ForceClose = "FORCE_CLOSE";

        // critical error, no further actions required.
        public const string ReceiptValidationFailed = "RECEIPT_VALIDATION_FAILED";

        // critical or temp error, request is canceled until retry timestamp.
        public const string TransactionNotFound = "TRANSACTION_NOT_FOUND";

        // there is receipt
        public const string FulfilledExternally = "FULFILLED_EXTERNALLY";
    }
}
