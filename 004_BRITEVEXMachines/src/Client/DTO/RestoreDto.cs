/*
 * Restore payload carrying the resumed round index and the player's last chosen index.
 */
using NewMinigameEngine.Core;

namespace BRITEVEX.Machines.MiniGames.MiniGame26
{
    public class RestoreDto : DtoBase
    {
        /// <summary>
        /// Set to -1 when the server sent no saved levels; otherwise it is the index of the last
        /// saved level.
        /// </summary>
        public int RestoredRoundIndex;
        public int SelectedIndex;
    }
}
