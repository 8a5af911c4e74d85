/*
 * Builds the lobby banner only when there is something to show, meaning at least one configured
 * poster or a featured game in the session's game list; otherwise it returns null. The banner view
 * comes from the UI factory and gets the first featured game, the posters and the rotation time.
 */
using System.Linq;
using BRITEVEX.Shared.API.Model.Lobby;
using BRITEVEX.Shared.BannerInLobby.View;
using BRITEVEX.Shared.Common.Model;

namespace BRITEVEX.Shared.BannerInLobby
{
    public class LobbyBannerFactory
    {
        private readonly LobbyBannerSettings _lobbyBannerSettings;
        private readonly GameSession _gameSession;
        private readonly UIFactory _uiFactory;

        public LobbyBannerFactory(LobbyBannerSettings lobbyBannerSettings, GameSession gameSession, UIFactory uiFactory)
        {
            _lobbyBannerSettings = lobbyBannerSettings;
            _gameSession = gameSession;
            _uiFactory = uiFactory;
        }

        public LobbyBanner Create()
        {
            var featuredGame = _gameSession.Games.All.FirstOrDefault(g => g.IsFeatured);

            if (_lobbyBannerSettings.Posters.Length > 0 || featuredGame != null)
            {
                var banner = _uiFactory.CreateAndInitialize<LobbyBanner>();
                // RotationTime is scaled by 1000 here, so a configured 5 reaches the banner as
                // 5000.
                banner.Init(featuredGame, _lobbyBannerSettings.Posters, _lobbyBannerSettings.RotationTime * 1000);
                return banner;
            }

            return null;
        }
    }
}
