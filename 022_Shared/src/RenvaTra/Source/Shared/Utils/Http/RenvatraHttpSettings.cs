/*
 * Holds the HTTP settings for the client: timeout, compression, network-check interval and minimal
 * response times. They come either from fixed values in Default or from dynamic config. Both
 * constructors also write the client API timeout and retry count into the static
 * CommonHttpSettings, so whichever instance is constructed last decides those shared values.
 */
using System;
using ApiCommunication.Http;
using Core.Http;
using Core.Utils;
using DynamicConfig;
using SYDENOR.Common.Env;

namespace BRITEVEX.Shared.Utils.Http
{
    public class RenvatraHttpSettings : IClientHttpSettings
    {
        /// <summary>
        /// Default keeps NetworkCheckIntervalMs at 0 and MinimalResponseTimesInMs empty, so code
        /// that reads them gets no check interval and no minimal waits.
        /// </summary>
        public static readonly RenvatraHttpSettings Default = new RenvatraHttpSettings();

        public HttpSettings CoreHttpSettings { get; }

        public int[] MinimalResponseTimesInMs { get; }

        public int NetworkCheckIntervalMs { get; }

        private RenvatraHttpSettings()
        {
            CoreHttpSettings = new HttpSettings
            {
                HttpTimeout = TimeSpan.FromSeconds(10),
                IsCompressionDeflateEnabled = false,
                IsCompressionGzipEnabled = false
            };

            // An empty array rather than null, so callers can enumerate it without a null check.
            MinimalResponseTimesInMs = Array<int>.Empty;

            // Apply default values for this HTTP settings
            CommonHttpSettings.ClientApiHttpTimeout = TimeSpan.FromSeconds(15);
            CommonHttpSettings.ClientApiHttpMaximumRetries = 1;
        }

        public RenvatraHttpSettings(IDynamicConfig dynamicConfig)
        {
            CoreHttpSettings = new HttpSettings
            {
                HttpTimeout = TimeSpan.FromSeconds(dynamicConfig.Get<int>("http:timeout")),
                IsCompressionDeflateEnabled = dynamicConfig.Get<bool>("http:enable_compression"),
                IsCompressionGzipEnabled = dynamicConfig.Get<bool>("http:enable_compression")
            };

            NetworkCheckIntervalMs = dynamicConfig.Get<int>("http:network_check_interval_ms");
            MinimalResponseTimesInMs = dynamicConfig.GetArrayOf<int>("http:minimal_wait_times_ms");

            // The same defaults as Default apply when a key is missing: a 15-second timeout and 1
            // retry.
            CommonHttpSettings.ClientApiHttpTimeout = TimeSpan.FromSeconds(
                dynamicConfig.TryGet("http:client_api_timeout", out int clientApiTimeout)
                    ? clientApiTimeout
                    : 15);

            CommonHttpSettings.ClientApiHttpMaximumRetries =
                dynamicConfig.TryGet("http:client_api_maximum_retries", out int clientApiMaximumRetries)
                    ? clientApiMaximumRetries
                    : 1;
        }
    }
}
