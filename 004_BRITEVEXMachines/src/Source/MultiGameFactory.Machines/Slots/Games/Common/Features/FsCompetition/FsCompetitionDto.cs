using System.Collections.Generic;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.FsCompetition
{
    /// <summary>
    /// The free spins competition of a spin: each free-spins game field's status, whether every field was already
    /// active before the spin (a chosen field led the points), whether the free spins ended with it, and whether the
    /// free spins run in the alternate mode.
    /// </summary>
    public class FsCompetitionDto : IFeatureModelDto, IFeatureViewDto
    {
        public readonly IReadOnlyList<FsCompetitionGameFieldStatus> GameFieldsStatuses;
        public readonly bool AllGameFieldsWasActive;
        public readonly bool FreeSpinsLastRound;
        public readonly bool IsAlternateMode;

        public FsCompetitionDto(
            IReadOnlyList<FsCompetitionGameFieldStatus> gameFieldsStatuses,
            bool allGameFieldsWasActive,
            bool freeSpinsLastRound,
            bool isAlternateMode)
        {
            GameFieldsStatuses = gameFieldsStatuses;
            AllGameFieldsWasActive = allGameFieldsWasActive;
            FreeSpinsLastRound = freeSpinsLastRound;
            IsAlternateMode = isAlternateMode;
        }
    }
}
