/*
 * Polls whether Facebook can be reached. StartChecking creates at most one polling task, with its
 * delay read in seconds from dynamic config. Each poll sends a session-validity request with empty
 * credentials, where completing without an exception counts as success and any exception counts as
 * failure. On the first success the poller is disposed and FacebookStatusSuccess is raised.
 */
using SYDENOR.Common.SocialNetwork;
using System.Threading;
using System.Threading.Tasks;
using System;
using Core;
using XLog;
using Core.Utils;
using DynamicConfig;
using SYDENOR.Common.Utils.Polling;
using Facebook.Common;
using Evtero.Ext;

namespace BRITEVEX.Shared.Login
{
    public class FacebookStatusService : IFacebookStatusService, IDisposable
    {
        protected static readonly Logger Log = LogManager.Default.GetLogger("FacebookStatusService");
        protected readonly IFacebookApi _facebookApi;
        private readonly IDynamicConfig _dynamicConfig;
        private readonly IPollingService _pollingService;
        private IPollingTask<bool> _statusPoller;

        /// <summary>
        /// Starts as an empty delegate, so raising it with no subscribers does not throw.
        /// </summary>
        public event Action FacebookStatusSuccess = () => { };

        public FacebookStatusService(
            IDynamicConfig dynamicConfig,
            IFacebookApi facebookApi,
            IPollingService pollingService
            )
        {
            _dynamicConfig = dynamicConfig;
            _facebookApi = facebookApi;
            _pollingService = pollingService;
        }

        public void StartChecking()
        {
            // Calling this again while a poller exists does nothing, so repeated login failures do
            // not stack pollers.
            if (_statusPoller == null)
            {
                Log.Info($"Setup poller for Facebook");

                var pollingDelay = _dynamicConfig.Get<int>("network:check_facebook_status_delay_sec");
                _statusPoller = _pollingService.CreatePollingTask<bool>(TimeSpan.FromSeconds(pollingDelay),
                    CheckFacebookStatus, true);

                _statusPoller.DataUpdated += OnFacebookStatusReceived;
            }
        }

        private void OnFacebookStatusReceived()
        {
            try
            {
                // Reads the poller's latest value synchronously. Any error is logged and polling
                // continues.
                var isCheckSucceed = _statusPoller.GetData(CancellationToken.None).Result;
                if (isCheckSucceed)
                {
                    // The poller is stopped before the event fires, so a handler that calls
                    // StartChecking creates a fresh one.
                    StopChecking();
                    FacebookStatusSuccess();
                }
            }
            catch (Exception ex)
            {
                Log.Error($"Error happend while checking {nameof(Facebook)} status.", ex);
            }
        }

        /// <summary>
        /// Turns every exception into false, so the poller sees a result on every check.
        /// </summary>
        private async Task<bool> CheckFacebookStatus(CancellationToken token)
        {
            try
            {
                await SendCheckRequest();
            }
            catch (Exception ex)
            {
                Log.Info($"Received exception while checking {nameof(Facebook)} status: ", ex);

                return false;
            }

            Log.Info($"Received valid response from {nameof(Facebook)} while checking {nameof(Facebook)} status.");

            return true;
        }

        /// <summary>
        /// Only completion matters here, since the response value is discarded.
        /// </summary>
        protected virtual async Task SendCheckRequest()
        {
            await _facebookApi.IsSessionValid(string.Empty, string.Empty, CancellationToken.None);
        }

        private void StopChecking()
        {
            Log.Info($"Stop poller for Facebook");
            _statusPoller.DisposeIfNotNull();
            _statusPoller = null;
        }

        /// <summary>
        /// Stops any poller and disposes the polling service.
        /// </summary>
        public void Dispose()
        {
            StopChecking();
            _pollingService.DisposeIfNotNull();
        }
    }
}
