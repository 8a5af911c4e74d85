/*
 * Bundles an array of scatter numbers with a regular AnticipationModelDto, so one object can serve
 * as both the feature model DTO and the view DTO.
 */
using BRITEVEX.Machines.Slots.Games.Common.Anticipation.Data;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Anticipation.OnlySound
{
    internal class SoundAnticipationModelDto : IFeatureModelDto, IFeatureViewDto
    {
        public readonly int[] ScatterNumbers;
        public readonly AnticipationModelDto RegularModelDto;

        public SoundAnticipationModelDto(int[] scatterNumbers, AnticipationModelDto regularModelDto)
        {
            ScatterNumbers = scatterNumbers;
            RegularModelDto = regularModelDto;
        }
    }
}
