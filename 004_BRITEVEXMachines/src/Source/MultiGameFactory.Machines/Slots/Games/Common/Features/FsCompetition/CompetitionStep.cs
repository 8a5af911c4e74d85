/*
 * Holds a point total before and after one step, together with the icon location tied to that
 * step.
 */
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.FsCompetition
{
    public class CompetitionStep
    {
        public int OldPoints;
        public int Points;
        public IIconLocation IconLocation;
    }
}
