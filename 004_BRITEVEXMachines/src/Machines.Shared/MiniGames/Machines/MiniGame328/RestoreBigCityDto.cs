/*
 * Adds the restored choice list and a picked-in-this-round flag to BigCityDto.
 */
namespace BRITEVEX.Machines.MiniGames.MiniGame328
{
    using System.Collections.Generic;

    using NewMinigameEngine.Core;

    public class RestoreBigCityDto : BigCityDto
    {
        public List<int> UserSelections;

        public bool IsUserSelectedInRound;
    }
}
