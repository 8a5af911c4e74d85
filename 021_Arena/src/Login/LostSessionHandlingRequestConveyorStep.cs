/*
 * Sits in the request conveyor and turns a lost-session failure into a silent relogin, then
 * repeats the same request once. Each request holds a reader lock on a shared async reader/writer
 * lock while it runs. On a maintenance code, a session-lost code on a session-bound request, or an
 * HTTP 401, the reader lock is kept and upgraded so relogin runs alone, and the request is then
 * repeated under a fresh reader lock. Other failures return the response captured so far instead
 * of rethrowing.
 */
using System;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using ApiCommunication.API.Infra.Conveyor;
using ApiCommunication.Exceptions;
using ApiCommunication.Network;
using Core;
using Core.Utils;
using Nito.AsyncEx;
using SYDENOR.Common;
using SYDENOR.Common.Logging;
using SYDENOR.Common.Utils;
using BRITEVEX.Analytics;
using BRITEVEX.Analytics.EventStreaming;
using BRITEVEX.Analytics.EventStreaming.Events;
using BRITEVEX.Contracts.Session;
using BRITEVEX.Arena.Login.Maintenance;
using BRITEVEX.Relogin.API;
using BRITEVEX.Shared.Analytics.Events;
using XLog;

namespace BRITEVEX.Arena.Login
{
    public class LostSessionHandlingRequestConveyorStep : IRequestConveyorStep
    {
        /// <summary>
        /// These are the error codes treated as a lost session; they count only for requests that
        /// are not session-less.
        /// </summary>
        private readonly long[] _errorCodes = { ZuulSessionLostErrorCode, GatewaySessionLostErrorCode };

        private static readonly Logger Log = LogManager.Default.GetLogger("LostSessionHandlingRequestConveyorStep");
        private const long ZuulSessionLostErrorCode = -11L;
        private const long GatewaySessionLostErrorCode = -1102L;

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
        private readonly RenvatraAnalytics _analytics;
        private readonly IReloginExecutor _reloginExecutor;

        public LostSessionHandlingRequestConveyorStep(IGameSession gameSession, RenvatraAnalytics analytics, IReloginExecutor reloginExecutor)
        {
            _gameSession = gameSession;
            _analytics = analytics;
            _reloginExecutor = reloginExecutor;
        }

        public async Task<ApiResponse<T>> Process<T>(Func<Task<ApiResponse<T>>> func, RequestExecutionParams reqParams)
        {
            ApiResponseException sessionError = null;

            // The reader lock is taken before the request, so no request starts while the lock is
            // upgraded for relogin.
            var requestTicket = await _requestDuringReloginBlocker.ReaderLockAsync();
            // PerformRelogin compares this with the session's local creation time to decide
            // whether relogin is still needed.
            var requestStartTime = DateTime.Now;
            ApiResponse<T> response = null;

            try
            {
                response = await func();
                // If EnsureSuccess throws, response is already assigned, so the else branch below
                // returns it rather than null.
                response.EnsureSuccess();
                return response;
            }
            catch (ApiResponseException ex)
            {
                // Maintenance codes lead to relogin even for session-less requests, but -11 and
                // -1102 count only when IsSessionLess is false. For example, a session-less
                // request failing with -1102 returns its response unchanged.
                if (MaintenanceErrorConveyorStep.MaintenanceErrorCodes.Contains(ex.ErrorCode) ||
                    !reqParams.IsSessionLess && _errorCodes.Contains(ex.ErrorCode))
                {
                    sessionError = ex;
                }
                else
                {
                    return response;
                }
            }
            catch (NoResponseException ex)
            {
                if (ex.StatusCode == HttpStatusCode.Unauthorized)
                {
                    // The 401 is wrapped with the gateway code so PerformRelogin logs it as a
                    // session-lost event.
                    sessionError = new ApiResponseException("Unauthorized HTTP status code", ex, String.Empty, GatewaySessionLostErrorCode);
                }
                else
                {
                    return response;
                }
            }
            catch (Exception)
            {
                //other exceptions does not needs handling here
                return response;
            }
            finally
            {
                //the read lock is kept for upgrading only when session error is set
                if (sessionError == null)
                {
                    // With a session error set, the ticket stays open for the upgrade below.
                    // Otherwise it is released here, because a waiting writer needs every reader
                    // gone.
                    requestTicket.Dispose();
                }
            }

            //allow calling next conveyor steps during relogin from inner steps
            using (await _requestDuringReloginBlocker.UpgradeFromReadLockFast(requestTicket))
            {
                // While the upgraded lock is held, new requests entering this step wait at
                // ReaderLockAsync.
                await PerformRelogin(sessionError, requestStartTime);
            }

            using (await _requestDuringReloginBlocker.ReaderLockAsync())
            {
                // The retry has no error handling of its own, so a second failure is returned or
                // thrown as is.
                return await func();//will pass into lock again to confirm request
            }
        }
        
        /// <summary>
        /// Relogs only if the failed request started after the current session was created. If the
        /// session was created at t=3 s and the request started at t=5 s, relogin runs; if the
        /// session was created at t=7 s, a completed task is returned because that newer session
        /// replaced the one the request used.
        /// </summary>
        private Task PerformRelogin(ApiResponseException sessionError, DateTime requestStartTime)
        {
            //if our httpTimestamp is later than Session creation time - it means LostSession happened

            if (requestStartTime > _gameSession.LocalCreateTime)
            {
                // A 401 mapped to -1102 also logs this event; a maintenance code goes straight to
                // relogin.
                if (sessionError.ErrorCode == GatewaySessionLostErrorCode || sessionError.ErrorCode == ZuulSessionLostErrorCode)
                {
                    _analytics.LogEvent(ES.SessionLostEvent(sessionError.Message, sessionError.ErrorCode.ToStringFast()));
                }
                Log.Info(LogCategory.Application | LogCategory.Api, $"Making relogin ({_gameSession.LoginMode}) due to invalidSession error", null);
                _analytics.LogEvent(
                    _analytics.CreateEventBuilder(ReconnectionEvents.SilentLoginEvent(sessionError.ErrorCode, sessionError.Uri))
                        .ApplyFunnel("reconnection")
                        .Build());
                // The source string labels this relogin for the executor and its analytics.
                return _reloginExecutor.Execute("silent_relogin_on_session_lost");
            }

            return TaskUtils.CompletedTask;
        }
    }
}
