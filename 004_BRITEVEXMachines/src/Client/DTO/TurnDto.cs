/*
 * Turn result payload that adds the index the player selected.
 */
using NewMinigameEngine.Core;

namespace BRITEVEX.Machines.MiniGames.MiniGame26
{
    public class TurnDto : DtoBase
    {
        /// <summary>
        /// Copied from the response's userSelection by TurnConverter.
        /// </summary>
        public int SelectedIndex;
    }
}
