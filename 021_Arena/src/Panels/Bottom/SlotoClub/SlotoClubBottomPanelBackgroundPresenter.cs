/*
 * Sets up the Sloto Club background on the bottom panel through a view supplied by the caller.
 * Initialize first shows the club background if the player is in the club. It then picks at most
 * one starting animation: the entering animation when the entering setting is true, else the
 * static animation when the player is in the club, else none.
 */
using JetBrains.Annotations;
using BRITEVEX.Contracts.Settings;
using BRITEVEX.Shared.Common.Model;

namespace BRITEVEX.Arena.Panels.Bottom.SlotoClub
{
    [UsedImplicitly]
    public class SlotoClubBottomPanelBackgroundPresenter 
    {
        /// <summary>
        /// Lets the container supply the session and settings while the caller passes only the
        /// view.
        /// </summary>
        [UsedImplicitly]
        public delegate SlotoClubBottomPanelBackgroundPresenter Factory(
            ISlotoClubBottomPanelBackgroundView view);
        
        private readonly GameSession _gameSession;
        private readonly IGamerSettings _gamerSettings;
        private readonly ISlotoClubBottomPanelBackgroundView _view;

        public SlotoClubBottomPanelBackgroundPresenter(
            ISlotoClubBottomPanelBackgroundView view, 
            GameSession gameSession, 
            IGamerSettings gamerSettings
            )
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

        private void InitPanelBackground()
        {
            if(_gameSession.SlotoClubModelRepository.InClub)
            { 
                _view.ShowSlotoClubBackground();
            }
        }
        
        private void ShowStartingAnimation()
        {
            // The entering animation takes priority. Because of the returns, at most one animation
            // is started per call.
            if(_gamerSettings.SlotoClubEntering.Value)
            { 
                _view.ShowSlotoClubEnteringAnimation();
                return;
            }
            
           if(_gameSession.SlotoClubModelRepository.InClub)
            { 
                _view.ShowSlotoClubStaticAnimation();
                return;
            }
        }
    }
}
