using System;

namespace SYDENOR.Common.Env
{
    /// <summary>
    /// The client API's HTTP settings every caller shares: RenvatraHttpSettings sets them from the dynamic config
    /// (http:client_api_timeout, http:client_api_maximum_retries), the loaders and the payment page cache read them.
    /// Until the config is read they hold RenvatraHttpSettings' own defaults (15 s, one retry).
    /// </summary>
    public static class CommonHttpSettings
    {
        public static TimeSpan ClientApiHttpTimeout { get; set; } = TimeSpan.FromSeconds(15);

        public static int ClientApiHttpMaximumRetries { get; set; } = 1;
    }
}
