/*
 * Result data for minigame 14: finish flag, chosen index, finish type and raw amount.
 */
using NewMinigameEngine.Core;

namespace BRITEVEX.Machines.MiniGames.MiniGame14NewEngine
{
    public class MiniGame14Dto : DtoBase
    {
        public bool isFinished;
        public int user_selection;
        public int bonusFinishType;
        public double amount;

    }
}
