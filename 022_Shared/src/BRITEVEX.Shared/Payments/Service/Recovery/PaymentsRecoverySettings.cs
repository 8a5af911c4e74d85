/*
 * Reads the recovery loop's on/off switch and its interval in seconds from dynamic config once, at
 * construction, and exposes them unchanged for the object's lifetime.
 */
using DynamicConfig;

namespace BRITEVEX.Shared.Payments.Service.Recovery
{
    public class PaymentsRecoverySettings : IPaymentsRecoverySettings
    {
        private readonly bool _recoveryLoopEnabled;
        private readonly int _recoveryLoopIntervalSec;

        public PaymentsRecoverySettings(IDynamicConfig dynamicConfig)
        {
            _recoveryLoopEnabled = dynamicConfig.Get<bool>("payments:recovery_loop_enabled");
            _recoveryLoopIntervalSec = dynamicConfig.Get<int>("payments:recovery_loop_interval_sec");
        }

        public bool RecoveryLoopEnabled => _recoveryLoopEnabled;

        public int RecoveryLoopIntervalSec => _recoveryLoopIntervalSec;
    }
}
