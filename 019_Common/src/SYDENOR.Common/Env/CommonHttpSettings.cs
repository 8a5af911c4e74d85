/*
 * Process-wide settable HTTP defaults: a 15-second client API timeout and at most 1 retry.
 */
using System;

namespace SYDENOR.Common.Env
{
    public static class CommonHttpSettings
    {
        public static TimeSpan ClientApiHttpTimeout { get; set; } = TimeSpan.FromSeconds(15);

        public static int ClientApiHttpMaximumRetries { get; set; } = 1;
    }
}
