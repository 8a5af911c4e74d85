using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.FsCompetition
{
    /// <summary>
    /// One point a game field won in the competition: the scatter icon that won it and the points before and after.
    /// </summary>
    public class CompetitionStep
    {
        public int OldPoints;
        public int Points;
        public IIconLocation IconLocation;
    }
}
