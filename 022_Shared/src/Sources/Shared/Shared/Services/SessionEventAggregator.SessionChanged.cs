/*
 * Builds the SessionChanged stream lazily. The first read creates the historical event source and
 * subscribes to the user-logged-in replay. Each login whose session id differs from the last one
 * seen is converted to the common ServerSession and raised, so repeated logins with the same
 * session fire only once.
 */
using System;
using BRITEVEX.Contracts.Session;
using Core.Events;

namespace BRITEVEX.Shared
{
	public partial class SessionEventAggregator : ISessionEventAggregator
	{
		private readonly object _sessionChangedLock = new object();
		private HistoricalEventSource<SYDENOR.Common.Model.ServerSession> _sessionChanged;
		private IDisposable _sessionChangedSubscription;
		private string _lastSessionId;

		public HistoricalEventSource<SYDENOR.Common.Model.ServerSession> SessionChanged
		{
			get
			{
				lock (_sessionChangedLock)
				{
					if (_sessionChanged == null)
					{
						_sessionChanged = new HistoricalEventSource<SYDENOR.Common.Model.ServerSession>();
						// Runs under the lock so concurrent first reads make one source and one
						// subscription. _sessionChanged is assigned before Subscribe, so
						// OnUserLoggedIn can raise on it even if it is called during Subscribe.
						_sessionChangedSubscription = UserLoggedInReplay.Subscribe(OnUserLoggedIn);
					}
					return _sessionChanged;
				}
			}
		}

		private void OnUserLoggedIn(BRITEVEX.Shared.Common.Model.GameSession gameSession)
		{
			var session = gameSession?.Session;
			// A null game session or session is skipped. Comparing against _lastSessionId drops
			// repeats: logins with ids A, A, B raise twice.
			if (session == null || session.SessionId == _lastSessionId)
				return;
			_lastSessionId = session.SessionId;
			_sessionChanged.Raise(ToServerSession(session));
		}

		private static SYDENOR.Common.Model.ServerSession ToServerSession(BRITEVEX.Shared.Server.Model.ServerSession session)
		{
			// Client type is cast by its integer value. A null or empty UserSnId yields a
			// standalone session; otherwise a social session carries that id.
			var clientType = (SYDENOR.Common.Model.ClientType)(int)session.ClientType;
			return string.IsNullOrEmpty(session.UserSnId)
				? SYDENOR.Common.Model.ServerSession.CreateStandalone(session.UserId, session.SessionId, clientType, null)
				: SYDENOR.Common.Model.ServerSession.CreateSocial(session.UserId, session.SessionId, session.UserSnId, clientType, null);
		}
	}
}
