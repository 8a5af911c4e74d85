/*
 * Page and row arithmetic for linked jackpot icons. Page lookup and the right-hand neighbour come
 * from a FaceliftArenaPanel, and the count of extra items comes from the icon view model builder.
 * Callers group icons by page and then test each icon's index within its page against the row and
 * page ends.
 */
using BRITEVEX.Games.API.GameIcon;
using BRITEVEX.Games.API.Model;
using BRITEVEX.Arena.Arena.Arena.Facelift;
using System.Collections.Generic;

namespace BRITEVEX.Arena.Arena.LinkedJackpot.Helpers
{
    public class LinkedJackpotHelper : ILinkedJackpotHelper
    {
        private readonly IGameIconViewModelBuilder _gameIconViewModelBuilder;
        private readonly FaceliftArenaPanel _faceliftArenaPanel;
        /// <summary>
        /// Falls back to 8 when no panel was supplied. GamesPerPage must be at least 2, or
        /// gamesPerRow becomes 0 and the modulo below divides by zero.
        /// </summary>
        private int GamesPerPage => _faceliftArenaPanel?.GamesPerPage ?? 8;

        public LinkedJackpotHelper(IGameIconViewModelBuilder gameIconViewModelBuilder,
            FaceliftArenaPanel faceliftArenaPanel)
        {
            _gameIconViewModelBuilder = gameIconViewModelBuilder;
            _faceliftArenaPanel = faceliftArenaPanel;
        }

        /// <summary>
        /// Groups icons by the page the panel reports. Within each page the input order is kept,
        /// and that order is the index that IsLastJackpotInRow later tests.
        /// </summary>
        public IDictionary<int, List<GameIconViewModel>> GetPagesWithLinkedJackpot(IEnumerable<GameIconViewModel> linkedJackpotGames)
        {
            var roomWithLinkedJackpotGame = new Dictionary<int, List<GameIconViewModel>>();
            foreach (var gameIcon in linkedJackpotGames)
            {
                var gameIconPage = _faceliftArenaPanel.GetPageByGameId(gameIcon.GameModel.GameId);
                if (!roomWithLinkedJackpotGame.ContainsKey(gameIconPage))
                {
                    roomWithLinkedJackpotGame.Add(gameIconPage, new List<GameIconViewModel>());
                }
                roomWithLinkedJackpotGame[gameIconPage].Add(gameIcon);
            }
            return roomWithLinkedJackpotGame;
        }

        public bool IsLastJackpotInRow(int gameCount, int page)
        {
            var gamesPerRow = GamesPerPage / 2;
            var extraGamesOnLastPage = _gameIconViewModelBuilder.GetVisibleExtraItems().Length;
            // Page 0 holds fewer jackpot slots per row when extra items take space. For example,
            // with 8 per page, gamesPerRow is 4; one extra item gives 4 - 1 % 4 = 3 on page 0.
            var gamePerPage = page == 0 ? gamesPerRow - extraGamesOnLastPage % gamesPerRow : gamesPerRow;
            // gameCount is a zero-based index. With 3 slots, index 2 gives (2+1) % 3 == 0, which
            // ends the row; on other pages with 4 slots, index 3 ends it.
            return (gameCount + 1) % gamePerPage == 0;
        }

        public bool IsLastJackpot(int currentGameIndex, int totalNumberOfGames)
        {
            // True only for the final index; for example, index 4 of 5.
            return currentGameIndex == totalNumberOfGames - 1;
        }


        public GameIconViewModel GetIconNextToRightLinkedJackPotIcon(int gameId)
        {
            return _faceliftArenaPanel.GetIconNextToRightLinkedJackPotIcon(gameId);
        }
    }
}
