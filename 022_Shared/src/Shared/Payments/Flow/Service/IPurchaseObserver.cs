/*
 * Observer called at three points of transaction verification, each call carrying a recovery flag
 * and the verification data.
 */
namespace BRITEVEX.Shared.Payments.Service
{
    public interface IPurchaseObserver
    {
        void OnVerifyTransactionResponse(bool recovery, VerificationData data);

        void OnGetTransactionStatusWaiting(bool recovery, VerificationData data);

        void OnGetTransactionStatusResponse(bool recovery, VerificationData data);
    }
}
