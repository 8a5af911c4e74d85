/*
 * Base class that fetches the user agent from a subclass's GetUserAgentInternal on first request,
 * caches it in _userAgent, and logs either the value or the failure.
 */
using System;
using System.Threading.Tasks;
using Evtero.Platform;
using XLog;
using IPlatform = Evtero.IPlatform;

namespace SYDENOR.Common.Env
{
    public abstract class UserAgentProvider : IUserAgentProvider
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(UserAgentProvider));

        protected readonly IPlatform Platform;
        private string _userAgent;

        protected UserAgentProvider(IPlatform platform)
        {
            Platform = platform;
        }

        public async Task<string> GetUserAgent()
        {
            // Only null triggers the fetch, so any stored value, including an empty string, is
            // returned as is.
            if (_userAgent == null)
            {
                await Initialize();
            }

            return _userAgent;
        }

        private async Task Initialize()
        {
            try
            {
                _userAgent = await GetUserAgentInternal();
                Log.Info($"User agent is '{_userAgent}'");
            }
            catch (Exception ex)
            {
                // Because an empty string is stored instead of null, a failed fetch is never
                // retried.
                _userAgent = string.Empty;
                Log.Error("Failed to get user agent", ex);
            }
        }

        protected abstract Task<string> GetUserAgentInternal();
    }
}
