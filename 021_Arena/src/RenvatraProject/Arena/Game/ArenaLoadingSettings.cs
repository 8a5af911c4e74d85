/*
 * Answers loading-screen questions for the arena from the game session and gamer settings: whether
 * the club preloader shows and which animation each loading screen uses.
 */
using BRITEVEX.Arena.Login.UI;
using BRITEVEX.Contracts.Arena;
using BRITEVEX.Contracts.Settings;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.SlotoClub.Model.Interfaces;

namespace BRITEVEX.Arena.Game
{
    public class ArenaLoadingSettings
    {
        private readonly GameSession _gameSession;
        private readonly IGamerSettings _gamerSettings;

        public ArenaLoadingSettings(GameSession gameSession, IGamerSettings gamerSettings)
        {
            _gameSession = gameSession;
            _gamerSettings = gamerSettings;
        }

        /// <summary>
        /// True while the session's club repository reports the user as in the club.
        /// </summary>
        public bool IsNeedShowSlotoClubPreloader => _gameSession.SlotoClubModelRepository.InClub;

        public LoadingScreenAnimationType GetSlotoClubScreenAnimationType
        {
            get
            {
                // The entering setting is read on each access: true gives the logo animation,
                // false gives the regular one.
                if (_gamerSettings.SlotoClubEntering.Value)
                    return LoadingScreenAnimationType.WithLogoAppearence;
                
                return LoadingScreenAnimationType.Regular;
            }
        }

        public LoadingScreenAnimationType GetRegularScreenAnimationType(ArenaRoom arenaRoom)
        {
            // The room is ignored, so every regular load uses the fake-progress animation.
            return LoadingScreenAnimationType.WithFakeProgress;
        }
    }
}
