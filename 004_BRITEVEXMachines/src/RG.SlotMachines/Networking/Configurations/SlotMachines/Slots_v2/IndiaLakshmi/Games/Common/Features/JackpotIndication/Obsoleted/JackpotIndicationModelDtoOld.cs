using System.Collections.Generic;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;
using BRITEVEX.Machines.Slots.Games.Common.Features.Progressive;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.JackpotIndication.Obsoleted
{
    /// <summary>
    /// Model and View parts of DTO representing JackpotIndication feature
    /// </summary>
    [System.Obsolete("use JackpotIndicationModelDto instead")]
    public class JackpotIndicationModelDtoOld : IFeatureModelDto, IFeatureViewDto
    {
        /// <summary>
        /// Gets the indicator static coefficients.
        /// key - jackpot id
        /// value - jackpot status <see cref="JackpotStatus"/>
        /// </summary>
        /// <value>
        /// The indicator static coefficients.
        /// </value>
        public readonly IReadOnlyDictionary<int, JackpotStatus> Jackpots;

        /// <summary>
        /// Initializes a new instance of the <see cref="JackpotIndicationModelDtoOld"/> class.
        /// </summary>
        /// <param name="jackpotsStatuses">The jackpots statuses.</param>
        public JackpotIndicationModelDtoOld(IReadOnlyDictionary<int, JackpotStatus> jackpotsStatuses) { Jackpots = jackpotsStatuses; }
    }
}
