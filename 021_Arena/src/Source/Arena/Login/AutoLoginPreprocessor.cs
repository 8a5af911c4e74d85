/*
 * Logs the user in again when more than 30 minutes pass between request checks. Callers ask
 * ShouldRun before each request and call Run when it answers true. ShouldRun stamps the time of
 * each check. Run clears the flag, logs in again (through the social network or standalone, by
 * login mode), stores the new session id and publishes UserLoggedIn.
 */
using System;
using System.Threading.Tasks;
using BRITEVEX.Shared;
using BRITEVEX.Shared.API;
using BRITEVEX.Shared.API.Infra;
using BRITEVEX.Shared.API.Model.Auth;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Logging;
using XLog;

namespace BRITEVEX.Arena.Login
{
	public class AutoLoginPreprocessor : IRequestPreprocessor
	{
		private readonly GameSession _gameSession;
		private readonly AuthenticationApi _authenticationApi;
		private readonly SessionEventAggregator _sessionEventAggregator;
		/// <summary>
		/// 30 minutes in ticks, which is 18,000,000,000.
		/// </summary>
		private readonly long _timeout = TimeSpan.FromMinutes(30).Ticks;

		private long _processTimestamp;
		private bool _shouldRun;

		public AutoLoginPreprocessor(GameSession gameSession, AuthenticationApi authenticationApi, SessionEventAggregator sessionEventAggregator)
		{
			_gameSession = gameSession;
			_authenticationApi = authenticationApi;
			_sessionEventAggregator = sessionEventAggregator;
		}

		private static readonly Logger Log = LogManager.Default.GetLogger("SessionLostExceptionHandler");

		public bool ShouldRun()
		{
			// Once the flag is true, the timestamp stops updating until Run clears the flag.
			if (!_shouldRun)
				CheckShouldRun();

			return _shouldRun;
		}

		public async Task Run()
		{
			if (_shouldRun)
			{
				// The flag is cleared and the time re-stamped before the awaited login. Checks
				// made while the login is in flight therefore see a fresh timestamp and do not
				// start a second relogin.
				_shouldRun = false;

				_processTimestamp = DateTime.Now.Ticks;
				Log.Info(LogCategory.Application | LogCategory.Social, string.Format("Making relogin [type: {0}] due to timeout from last request expired.", _gameSession.LoginMode));
				LoginResponse loginData;
				if (_gameSession.LoginMode == LoginMode.SocialNetwork)
				{
					UniformResponse<LoginResponse> response = await _authenticationApi.SocialLogin(_gameSession.SocialNetworkProfile.Id, _gameSession.SocialNetworkProfile.AccessToken);
					loginData = response.Data;
				}
				else
				{
					UniformResponse<LoginResponse> response = await _authenticationApi.StandaloneLogin();
					loginData = response.Data;
				}
				// The new session id replaces the old one on the shared session before listeners
				// are told of the login.
				_gameSession.Session.SessionId = loginData.session_id;
				_sessionEventAggregator.UserLoggedIn.OnNext(_gameSession);
			}
		}

		private void CheckShouldRun()
		{
			long lastUpdate = _processTimestamp;
			_processTimestamp = DateTime.Now.Ticks;
			// The first check only records the time, because lastUpdate is 0. A check made 31
			// minutes after the previous one returns true.
			_shouldRun = lastUpdate > 0 && DateTime.Now.Ticks - lastUpdate > _timeout;
		}
	}
}
