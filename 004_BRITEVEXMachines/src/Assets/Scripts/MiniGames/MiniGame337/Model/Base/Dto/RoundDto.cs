/*
 * Plain data carriers for this mini-game. RoundDto adds a round's pick, multiplier, item values,
 * win type and win and game-over flags to DtoBase. RestoreDto adds the picked values and breed
 * read back on restore, and IntroResult groups breed, multiplier and waypoint values.
 */
using NewMinigameEngine.Core;

namespace BRITEVEX.Machines.MiniGames.MiniGame337
{
    public class RoundDto : DtoBase
    {
        public int UserSelection { get; set; }
        public int Multiplier { get; set; }
        public int[] Values { get; set; }
        public WinType WinType { get; set; }

        /// <summary>
        /// Filled by RoundConverter as true when the value at UserSelection is above zero.
        /// </summary>
        public bool IsWin { get; set; }
        public bool IsGameOver { get; set; }
    }

    public class RestoreDto : RoundDto
    {
        public int[] SelectedValues { get; set; }
        public int BreedType { get; set; }
    }

    public class IntroResult
    {
        public int BreedType { get; set; }
        public int Multiplier { get; set; }
        public int[] Waypoints { get; set; }
    }
}
