/*
 * Static flags, shared across the whole process, for debug payment verification.
 */
namespace BRITEVEX.Shared.Payments.Service
{
    public class DebugPaymentVerifierSettings
    {
        public static bool VerifyTransactionFailBeforeUpdate;
        public static bool VerifyTransactionFailAfterUpdate;
    }
}
