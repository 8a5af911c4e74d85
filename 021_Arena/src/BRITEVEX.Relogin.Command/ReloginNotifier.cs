/*
 * Applies a relogin's new session data to GameSession and then publishes UserLoggedIn with that
 * session, so subscribers see the updated values.
 */
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Model;
using XLog;

namespace BRITEVEX.Relogin.Command
{
    public class ReloginNotifier
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("ReloginNotifier");

        private readonly GameSession _gameSession;
        private readonly SessionEventAggregator _eventAggregator;

        public ReloginNotifier(GameSession gameSession, SessionEventAggregator eventAggregator)
        {
            _gameSession = gameSession;
            _eventAggregator = eventAggregator;
        }

        public void NotifyRelogin(SessionData sessionData)
        {
            Log.Info("Relogin brought session " + sessionData.SessionId, null);

            // The session id is copied only when a session object exists; otherwise only the token
            // changes.
            if (_gameSession.Session != null)
            {
                _gameSession.Session.SessionId = sessionData.SessionId;
            }

            var userSession = _gameSession.UserSession;
            // The new token replaces the old one while the previous refresh token is kept, or null
            // is used if there was no user session.
            _gameSession.UserSession = new UserSession(sessionData.SessionToken, userSession != null ? userSession.RefreshToken : null);

            _eventAggregator.UserLoggedIn.OnNext(_gameSession);
        }
    }
}
