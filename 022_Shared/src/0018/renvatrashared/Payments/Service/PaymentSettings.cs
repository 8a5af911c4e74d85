using System;
using DynamicConfig;

namespace BRITEVEX.Shared.Payments.Service
{
    public class PaymentSettings
    {
        public readonly bool IsDisabled;

        public readonly TimeSpan PaymentNeedRetryTimeout;

        public readonly TimeSpan PaymentUnrecoverableTimeout;

        public PaymentSettings(IDynamicConfig dynamicConfig)
        {
            dynamicConfig.TryGet<bool>("payments:disabled", out IsDisabled);
            PaymentUnrecoverableTimeout =
                TimeSpan.FromSeconds(dynamicConfig.Get<long>("payments:payment_unrecoverable_state_interval"));
            PaymentNeedRetryTimeout =
                TimeSpan.FromSeconds(dynamicConfig.Get<long>("payments:payment_need_retry_state_interval"));
        }
    }
}
