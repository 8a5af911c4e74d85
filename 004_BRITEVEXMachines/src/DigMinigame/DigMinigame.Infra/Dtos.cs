/*
 * Data carriers filled by the converters: one dig round, and restored rounds keyed by their line
 * level.
 */
using System.Collections.Generic;
using NewMinigameEngine.Core;

namespace BRITEVEX.Machines.MiniGames.MiniGame36
{
    public class DigDto : DtoBase
    {
        public LineType BonusLevel;
        public int SelectedIndex;
        public WinType Wintype;
    }

    public class RestoreDto : DtoBase
    {
        public Dictionary<LineType, DigDto> RestoredRounds;
    }
}
