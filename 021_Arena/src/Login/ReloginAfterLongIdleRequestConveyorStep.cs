/*
 * Runs before each session-bound request and checks whether both the last successful request and
 * the last successful relogin are older than the configured timeout. If so, the request takes the
 * writer lock, which waits for requests already in flight. Only when ForceRelogin is set does it
 * then fire a session-expired event and throw. Otherwise the request proceeds, and its completion
 * time becomes the new idle reference. Session-less requests bypass both the lock and the check.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using ApiCommunication.API.Infra.Conveyor;
using ApiCommunication.Exceptions;
using ApiCommunication.Network;
using Nito.AsyncEx;
using SYDENOR.Common;
using SYDENOR.Common.Logging;
using SYDENOR.Common.SocialNetwork;
using BRITEVEX.Analytics;
using RenvatraAnalytics = BRITEVEX.Analytics.RenvatraAnalytics;
using BRITEVEX.Analytics.EventStreaming;
using BRITEVEX.Analytics.EventStreaming.Events;
using BRITEVEX.Contracts.Session;
using BRITEVEX.Relogin.API;
using BRITEVEX.Relogin.Model;
using BRITEVEX.Shared.Analytics;
using XLog;

namespace BRITEVEX.Arena.Login
{
    public class ReloginAfterLongIdleRequestConveyorStep : IRequestConveyorStep
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("ReloginAfterLongIdleRequestConveyorStep");

        /// <summary>
        /// Prevents request during relogin.
        /// 
        /// We don't want to do new requests during relogin because relogin is piggy-backing on top of our other requests
        /// to pause them while relogin is happening in this other places.
        /// </summary>
        /// <remarks>
        /// We use a reader/writer lock.
        /// </remarks>
        private readonly AsyncReaderWriterLock _requestDuringReloginBlocker = new AsyncReaderWriterLock();
        private readonly IGameSession _gameSession;
        private readonly IAutoLoginSettings _settings;
        private readonly UnauthorizedSessionHandler _unauthorizedSessionHandler;
        private readonly RenvatraAnalytics _analytics;
        private readonly IReloginExecutor _reloginExecutor;

        /// <summary>
        /// Starts at MaxValue so the idle span stays negative and ShouldRun false until the first
        /// request succeeds.
        /// </summary>
        private DateTime _lastSuccessfulRequestTimestamp;

        public ReloginAfterLongIdleRequestConveyorStep(IGameSession gameSession, IAutoLoginSettings settings, UnauthorizedSessionHandler unauthorizedSessionHandler, RenvatraAnalytics analytics, IReloginExecutor reloginExecutor)
        {
            _gameSession = gameSession;
            _settings = settings;
            _unauthorizedSessionHandler = unauthorizedSessionHandler;
            _analytics = analytics;
            _reloginExecutor = reloginExecutor;
            _lastSuccessfulRequestTimestamp = DateTime.MaxValue;
        }

        public async Task<ApiResponse<T>> Process<T>(Func<Task<ApiResponse<T>>> func, RequestExecutionParams reqParams)
        {
            // Session-less requests skip the lock and the idle check entirely.
            if (reqParams.IsSessionLess)
            {
                //skip relogin for authorization requests, otherwise infinite loop recursion occurs
                return await func();
            }

            var requestTicket = await _requestDuringReloginBlocker.ReaderLockAsync();
            try
            {
                if (ShouldRun)
                {
                    // The writer request is queued before the reader ticket is released, because
                    // awaiting it while still holding that reader would never complete.
                    var writerLockTask = _requestDuringReloginBlocker.WriterLockAsync();
                    requestTicket.Dispose();
                    // Nulled so the finally block does not dispose the ticket a second time.
                    requestTicket = null;
                    using (await writerLockTask)
                    {
                        if (_settings.ForceRelogin)
                        { //for debug purposes
                            ForceRelogin();
                            // The using releases the writer lock before this exception leaves the
                            // method.
                            throw new ApiResponseException("Forced relogin hack");
                        }
                    }
                }

                // Also reached when ShouldRun was true but ForceRelogin is off; the request then
                // runs holding no lock at all, since its reader ticket was already released.
                var response = await func();
                // Set only after func returns, so a thrown request leaves the old timestamp and
                // the idle span keeps growing.
                _lastSuccessfulRequestTimestamp = DateTime.Now;

                return response;
            }
            finally
            {
                requestTicket?.Dispose();
            }
        }

        private bool ShouldRun
        {
            get
            {
                // The non-short-circuit & requires both spans to exceed the timeout. Example: with
                // a 30 min timeout, a last request 40 min ago and a last relogin 10 min ago give
                // false.
                var shouldRun = DateTime.Now - _lastSuccessfulRequestTimestamp > _settings.Timeout
                & DateTime.Now - _reloginExecutor.LastSuccessfulReloginTime > _settings.Timeout;
                return shouldRun;
            }
        }

        private void ForceRelogin()
        {
            Log.Info(LogCategory.Application | LogCategory.Social, $"Making forced relogin [type: {_gameSession.LoginMode}] due to timeout from last request expired.", null);

            _analytics.LogEvent(
                _analytics
                    .CreateEventBuilder(ES.Event("FORCED_RELOGIN_AFTER_IDLE"))
                    .ApplyFunnel("reconnection")
                    .Build());

            _unauthorizedSessionHandler.FireGameSessionExpired();
        }

        /// <summary>
        /// Calls to this method are omitted unless DEV_BUILD is defined at the call site.
        /// </summary>
        [Conditional("DEV_BUILD")]
        public void DebugScheduleRelogin()
        {
            // MinValue makes the request span exceed any timeout, so the next request takes the
            // writer path if the last relogin is also old enough.
            _lastSuccessfulRequestTimestamp = DateTime.MinValue;
        }
    }
}
