using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.FsCompetition
{
    /// <summary>
    /// A free-spins game field in the competition: its points (one a scatter icon) with the steps this spin added,
    /// its accumulated prize before and after the spin, its multiplier, whether the player chose it and whether it
    /// plays (chosen, or every field once a chosen one leads).
    /// </summary>
    public class FsCompetitionGameFieldStatus
    {
        public int GameFieldId;
        public bool Chosen;
        public bool Active;
        public int Points;
        public double OldPrize;
        public double Prize;
        public int Multiplier;
        public List<CompetitionStep> Steps;
    }
}
