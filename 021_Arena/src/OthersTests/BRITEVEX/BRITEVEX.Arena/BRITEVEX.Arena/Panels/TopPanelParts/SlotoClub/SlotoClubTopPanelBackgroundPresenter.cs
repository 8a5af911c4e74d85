/*
 * Sets up the Sloto Club look of the top panel background view when Initialize is called, using
 * the game session's club state and the gamer settings.
 */
using BRITEVEX.Contracts.Settings;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.SlotoClub.Model.Interfaces;
using BRITEVEX.Shared.SlotoClub.UI.Interfaces;

namespace BRITEVEX.Arena.Panels.TopPanelParts.SlotoClub
{
    public class SlotoClubTopPanelBackgroundPresenter
    {
        public delegate SlotoClubTopPanelBackgroundPresenter Factory(ISlotoClubTopPanelBackgroundView view);

        private readonly GameSession _gameSession;
        private readonly IGamerSettings _gamerSettings;
        private readonly ISlotoClubTopPanelBackgroundView _view;

        public SlotoClubTopPanelBackgroundPresenter(ISlotoClubTopPanelBackgroundView view, GameSession gameSession,
            IGamerSettings gamerSettings)
        {
            _view = view;
            _gameSession = gameSession;
            _gamerSettings = gamerSettings;
        }

        public void Initialize()
        {
            InitPanelBackground();
            ShowStartingAnimation();
        }

        /// <summary>
        /// Outside the club, the view's background is left unchanged.
        /// </summary>
        private void InitPanelBackground()
        {
            var inClub = _gameSession.SlotoClubModelRepository.InClub;
            if (inClub)
            {
                _view.ShowSlotoClubBackground();
            }
        }

        /// <summary>
        /// The entering animation takes precedence over the static one. It reads SlotoClubEntering,
        /// which SlotoClubController.OpenSlotoClubArena clears, so it shows only while that flag is
        /// still set. Outside the club with no entering flag, no animation starts.
        /// </summary>
        private void ShowStartingAnimation()
        {
            if (_gamerSettings.SlotoClubEntering.Value)
            {
                _view.ShowSlotoClubEnteringAnimation();
            }
            else if (_gameSession.SlotoClubModelRepository.InClub)
            {
                _view.ShowSlotoClubStaticAnimation();
            }
        }
    }
}
