/*
 * Carries the competition state both as a feature model and as a feature view DTO. The constructor
 * copies its four arguments into readonly fields without checks, so a null status list stays null.
 */
using System.Collections.Generic;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.FsCompetition
{
    public class FsCompetitionDto : IFeatureModelDto, IFeatureViewDto
    {
        /// <summary>
        /// Readonly fixes only the reference: the list's items are mutable
        /// FsCompetitionGameFieldStatus objects, so anyone holding them can change their fields.
        /// </summary>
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
