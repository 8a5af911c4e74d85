/*
 * Holds one bonus-game pick: game-over flag, coin type, chosen index and selected values.
 */
using NewMinigameEngine.Core;

namespace BRITEVEX.Machines.MiniGames.MiniGame341
{
    public class BonusGameDto : DtoBase
    {
        public bool IsGameOver;
        public BonusGameCoinType CoinType;
        public int UserSelection;
        public int[] SelectedItems;
    }
}
