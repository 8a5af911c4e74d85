/*
 * Whether the payments recovery loop is enabled, and its interval in seconds.
 */
namespace BRITEVEX.Shared.Payments.Service.Recovery
{
    public interface IPaymentsRecoverySettings
    {
        bool RecoveryLoopEnabled { get; }
        int RecoveryLoopIntervalSec { get; }
    }
}
