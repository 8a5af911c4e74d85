/*
 * Exposes the current login mode by reading it from the game session on every access. It therefore
 * follows changes to the session and never caches a value.
 */
namespace BRITEVEX.Contracts.Session
{
    public class LoginModeProvider : ILoginModeProvider
    {
        private readonly IGameSession _gameSession;

        public LoginModeProvider(IGameSession gameSession)
        {
            _gameSession = gameSession;
        }

        public LoginMode Current => _gameSession.LoginMode;
        /// <summary>
        /// Delegate signature for creating a provider bound to a given session.
        /// </summary>
        public delegate LoginModeProvider Factory(IGameSession gameSession);
    }
}
