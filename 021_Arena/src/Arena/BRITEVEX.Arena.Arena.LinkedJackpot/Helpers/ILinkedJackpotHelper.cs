/*
 * Contract for laying out linked-jackpot game icons: it groups games into icon lists keyed by page
 * number, tests row and list ends, and finds the icon next to a game id.
 */
namespace BRITEVEX.Arena.Arena.LinkedJackpot.Helpers
{
    using System.Collections.Generic;

    using BRITEVEX.Games.API.Model;

    public interface ILinkedJackpotHelper
    {
        IDictionary<int, List<GameIconViewModel>> GetPagesWithLinkedJackpot(IEnumerable<GameIconViewModel> linkedJackpotGames);

        bool IsLastJackpotInRow(int gameCount, int page);

        bool IsLastJackpot(int currentGameIndex, int totalNumberOfGames);

        GameIconViewModel GetIconNextToRightLinkedJackPotIcon(int gameId);
    }
}
