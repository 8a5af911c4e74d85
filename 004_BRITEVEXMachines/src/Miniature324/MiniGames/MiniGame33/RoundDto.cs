/*
 * Result of one round; Icons, LevelAmount and TotalWin come from DtoBase.
 */
using NewMinigameEngine.Core;

namespace BRITEVEX.Machines.MiniGames.MiniGame33
{
    public class RoundDto : DtoBase
    {
        public int SelectedIndex;
        public LevelType BonusLevel;
        public WinType WinType;
        public bool IsWin;
        public bool IsGameOver;
    }
}
