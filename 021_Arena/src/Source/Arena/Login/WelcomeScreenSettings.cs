/*
 * Decides whether to show the welcome screen. Guests always see it. Other users see it only on
 * their first login, and only while their settings show they have not seen it yet.
 */
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Settings;

namespace BRITEVEX.Arena.Login
{
	public class WelcomeScreenSettings
	{
		private readonly GamerSettings _gamerSettings;
		private readonly GameSession _gameSession;

		public WelcomeScreenSettings(GamerSettings gamerSettings, GameSession gameSession)
		{
			_gamerSettings = gamerSettings;
			_gameSession = gameSession;
		}

		public bool WelcomeScreenShouldBeShown
		{
			get { return (!_gamerSettings.HasSeenWelcomeScreen.Value && _gameSession.IsFirstLogin) || _gameSession.SessionType == SessionType.Guest; }
		}
	}
}
