/*
 * Flow outcomes 0 to 6; TransactionFailed aliases CreateTransactionFailed (5), PaymentsRestricted
 * aliases RestrictedByClient (4), and NotCompleted is 6.
 */
namespace BRITEVEX.Shared.Payments.Service
{
    public enum PaymentFlowStatus
    {
        Completed = 0,
                
        Canceled = 1,

        Failed = 2,

        RestrictedByServer = 3,

        RestrictedByClient = 4,

        CreateTransactionFailed = 5,
        TransactionFailed = CreateTransactionFailed,
        // value chosen
        PaymentsRestricted = RestrictedByClient,
        NotCompleted = 6,
    }
}
