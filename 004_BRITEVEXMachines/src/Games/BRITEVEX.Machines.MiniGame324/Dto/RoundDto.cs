/*
 * Round payload filled by RoundConverter; Multiplier stays 1 unless the converter sets it.
 */
using NewMinigameEngine.Core;

namespace BRITEVEX.Machines.MiniGames.MiniGame324
{
    public class RoundDto: DtoBase
    {
        public WinType[] Results;
        public WinType WinType;
        public int Multiplier = 1;
        public bool Finished;
        public bool AllPrizesWon;
    }
}
