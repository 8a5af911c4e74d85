/*
 * Restored bonus state: played rounds per musician, the chosen band, an intro-only flag and the
 * multipliers.
 */
using System.Collections.Generic;
using NewMinigameEngine.Core;

namespace BRITEVEX.Machines.MiniGames.MiniGame33
{
    public class RestoreDto : DtoBase
    {
        public Dictionary<MusicianType, RoundDto> RestoredMusicians;
        public BandType BandType;
        public bool IsOnlyIntro;
        public int[] Multipliers;
    }
}
