/*
 * Holds the per-jackpot amounts the indication animations read. Each JackpotStatus carries three
 * values, and the DTO maps jackpot id to status, serving as both the model and the view DTO.
 */
using System.Collections.Generic;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.JackpotIndication
{
    public struct JackpotStatus
    {
        /// <summary>
        /// Start of the "Anim Set" count-up.
        /// </summary>
        public readonly double PreviousFinalJackpotAmount;
        /// <summary>
        /// End of the "Anim Set" and start of the "Reset Set".
        /// </summary>
        public readonly double CurrentJackpotAmount;
        /// <summary>
        /// End of the "Reset Set", and the value written by the "Update Set".
        /// </summary>
        public readonly double FinalJackpotAmount;

        public JackpotStatus(double previousFinalJackpotAmount, double currentJackpotAmount, double finalJackpotAmount)
        {
            PreviousFinalJackpotAmount = previousFinalJackpotAmount;
            CurrentJackpotAmount = currentJackpotAmount;
            FinalJackpotAmount = finalJackpotAmount;
        }
    }

    public class JackpotIndicationModelDto : IFeatureModelDto, IFeatureViewDto
    {
        /// <summary>
        /// The dictionary reference is stored as given, so later changes to the source dictionary
        /// show through.
        /// </summary>
        public readonly IReadOnlyDictionary<int, JackpotStatus> Jackpots;

        public JackpotIndicationModelDto(IReadOnlyDictionary<int, JackpotStatus> jackpotsStatuses)
        {
            Jackpots = jackpotsStatuses;
        }
    }
}
