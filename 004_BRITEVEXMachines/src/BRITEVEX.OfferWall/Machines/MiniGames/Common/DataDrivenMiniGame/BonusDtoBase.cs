/*
 * Bonus game data with a fixed game state and a win type that starts as None and can be set later.
 */
using NewMinigameEngine.Core;
using BRITEVEX.Machines.MiniGames.Common.Popups;

namespace BRITEVEX.Machines.MiniGames.Common.DataDrivenMiniGame
{
    public class BonusDtoBase : DtoBase
    {
        public readonly BonusGameState BonusGameState;
        public WinType WinType;

        public BonusDtoBase(BonusGameState bonusGameState)
        {
            BonusGameState = bonusGameState;
            WinType = WinType.None;
        }
    }
}
