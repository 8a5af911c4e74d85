/*
 * Decides how the welcome bonus behaves for a session. It uses the gamer's saved settings, the
 * session type and features, and whether the TRS service is enabled.
 */
using SYDENOR.Common.Utils;
using BRITEVEX.Contracts.Segments;
using BRITEVEX.Contracts.Settings;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Trs.API.Contracts.Service;
using BRITEVEX.WelcomeBonus.API.Model;
using GameFeature = BRITEVEX.Shared.API.Model.Lobby.GameFeature;

namespace BRITEVEX.Shared.WelcomeBonus
{
    public class WelcomeBonusSettings : IWelcomeBonusSettings
    {
        private readonly IGamerSettings _gamerSettings;
        private readonly GameSession _gameSession;
        private readonly ITrsService _trsService;

        public WelcomeBonusSettings(
            IGamerSettings gamerSettings,
            GameSession gameSession,
            ITrsService trsService)
        {
            _gamerSettings = gamerSettings;
            _gameSession = gameSession;
            _trsService = trsService;
        }

        /// <summary>
        /// True only when full onboarding and the tutorial are both enabled. While it is true, the
        /// welcome screen is not shown.
        /// </summary>
        private bool IsOnBoardingTutorialActive
        {
            get
            {
                return _gameSession.IsFeatureEnabled(GameFeature.FtFullOnboarding) && _gameSession.IsFeatureEnabled(GameFeature.FtTutorial);
            }
        }

        /// <summary>
        /// Requires that the welcome screen has not been seen, that the session is a new-user
        /// session, and that the welcome bonus is not insignificant. Unlike
        /// WelcomeScreenShouldBeShown, it ignores the onboarding tutorial.
        /// </summary>
        public bool NeedDecreaseBalance
        {
            get
            {
                return
                    !_gamerSettings.HasSeenWelcomeScreen.Value
                    && _gameSession.SessionType == CSessionType.NEW_USER
                    && !_gameSession.WelcomeBonus.IsInsignificant();
            }
        }

        public bool WelcomeScreenShouldBeShown
        {
            get
            {
                return (!_gamerSettings.HasSeenWelcomeScreen.Value) && (_gameSession.SessionType == CSessionType.NEW_USER)
                       && !IsOnBoardingTutorialActive;
            }
        }

        /// <summary>
        /// The status bonus is added only when TRS is enabled, the registration state is exactly
        /// "NEW_RENVATRA_USER" and the session is a new-user session. For example, with a welcome
        /// bonus of 100 and a status bonus of 20 this returns 120, and if any one of the three
        /// conditions fails it returns 100.
        /// </summary>
        public double GetWelcomeBonusValue()
        {
            if (!_trsService.Enabled || !(_gameSession.RegistrationState == "NEW_RENVATRA_USER")
                || !(_gameSession.SessionType == CSessionType.NEW_USER))
            {
                return _gameSession.WelcomeBonus;
            }
            return _gameSession.WelcomeBonus + _gameSession.StatusBonus;
        }
    }
}
