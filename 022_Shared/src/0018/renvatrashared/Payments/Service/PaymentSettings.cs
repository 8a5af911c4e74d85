/*
 * Reads payment tuning values from dynamic config once, at construction, into readonly fields. The
 * two state intervals are read with Get. The disabled flag and three optional keys are read with
 * TryGet, so those optional values keep their field-initializer defaults when absent.
 */
using System;
using DynamicConfig;

namespace BRITEVEX.Shared.Payments.Service
{
    public class PaymentSettings
    {
        public readonly bool IsDisabled;

        public readonly TimeSpan PaymentNeedRetryTimeout;

        public readonly TimeSpan PaymentUnrecoverableTimeout;

        // keys and defaults chosen
        public readonly TimeSpan HttpTimeout = TimeSpan.FromSeconds(30);

        /// <summary>
        /// This default and the two TimeSpan defaults around it are set before the constructor body
        /// runs, so a successful TryGet below replaces them.
        /// </summary>
        public readonly int InProcessRetryCount = 3;

        public readonly TimeSpan InProcessRetryTimeout = TimeSpan.FromSeconds(5);

        public PaymentSettings(IDynamicConfig dynamicConfig)
        {
            dynamicConfig.TryGet<bool>("payments:disabled", out IsDisabled);
            // Config values are whole seconds; for example, 600 becomes a 10-minute TimeSpan.
            PaymentUnrecoverableTimeout =
                TimeSpan.FromSeconds(dynamicConfig.Get<long>("payments:payment_unrecoverable_state_interval"));
            PaymentNeedRetryTimeout =
                TimeSpan.FromSeconds(dynamicConfig.Get<long>("payments:payment_need_retry_state_interval"));
            long seconds;
            // seconds is reused for the HTTP timeout and the retry interval. Each lookup that
            // fails leaves its own default in place, such as 30 seconds for the HTTP timeout.
            if (dynamicConfig.TryGet<long>("payments:http_timeout", out seconds))
                HttpTimeout = TimeSpan.FromSeconds(seconds);
            int count;
            if (dynamicConfig.TryGet<int>("payments:in_process_retry_count", out count))
                InProcessRetryCount = count;
            if (dynamicConfig.TryGet<long>("payments:in_process_retry_interval", out seconds))
                InProcessRetryTimeout = TimeSpan.FromSeconds(seconds);
        }
    }
}
