/*
 * Reacts to API errors whose code is in a fixed list by logging in again and swapping in the new
 * session id. Process first filters through CanHandle, then allows at most one relogin per minute
 * using the _lastReconnect timestamp. It reports a SessionLostEvent, picks social or standalone
 * login from the game session's login mode, stores the returned session id and finally pushes the
 * session to UserLoggedIn subscribers.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Core;
using EventStreaming;
using SYDENOR.Common;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Analytics.EventStreaming.Events;
using BRITEVEX.Shared.API;
using BRITEVEX.Shared.API.Infra;
using BRITEVEX.Shared.API.Model.Auth;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Logging;
using XLog;

namespace BRITEVEX.Arena.Login
{
    public class SessionLostExceptionHandler : IExceptionProcessor {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(SessionLostExceptionHandler));
        private readonly GameSession _gameSession;
        private readonly AuthenticationApi _authenticationApi;
        private readonly IEventStreaming _es;
        private readonly SessionEventAggregator _sessionEventAggregator;
        /// <summary>
        /// Starts at DateTime's default value, so the first matching error always passes the
        /// one-minute check.
        /// </summary>
        private DateTime _lastReconnect;

        private readonly long[] _errorCodes = { -11, -1 };

        public SessionLostExceptionHandler(GameSession gameSession, AuthenticationApi authenticationApi, IEventStreaming es, SessionEventAggregator sessionEventAggregator) {
            _gameSession = gameSession;
            _authenticationApi = authenticationApi;
            _es = es;
            _sessionEventAggregator = sessionEventAggregator;
        }

        public async Task Process(AppException ex) {
            if (CanHandle(ex)) {
                // _lastReconnect is stamped before the awaits below, so another matching error
                // that arrives while the login is still pending, or within a minute of it, only
                // logs and returns.
                if (DateTime.Now - _lastReconnect > TimeSpan.FromMinutes(1)) {
                    // The cast cannot fail here because CanHandle returns true only for an
                    // ApiResponseException.
                    ApiResponseException exc = (ApiResponseException)ex;
                    _lastReconnect = DateTime.Now;
                    Log.Info(LogCategory.Application | LogCategory.Api, $"Making relogin ({_gameSession.LoginMode}) due to invalidSession error");

                    _es.SendEvent(new SessionLostEvent(exc.Message, exc.ErrorCode));

                    if (_gameSession.LoginMode == LoginMode.Social) {
                        UniformResponse<LoginResponse> res = await _authenticationApi.SocialLogin(_gameSession.SocialNetworkProfile.Id, _gameSession.SocialNetworkProfile.AccessToken);
                        _gameSession.Session.SessionId = res.Data.session_id;
                    } else {
                        UniformResponse<LoginResponse> res = await _authenticationApi.StandaloneLogin();
                        _gameSession.Session.SessionId = res.Data.session_id;
                    }
                    _sessionEventAggregator.UserLoggedIn.OnNext(_gameSession);
                } else {
                    Log.Info(LogCategory.Application, "Ignoring session lost as process earlier");
                }
            }
        }

        public bool CanHandle(AppException exception) {
            ApiResponseException ex = exception as ApiResponseException;
            // Both null and non-API exceptions become null through the as cast and yield false.
            return ex != null && _errorCodes.Contains(ex.ErrorCode);
        }
    }
}
