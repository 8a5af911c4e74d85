/*
 * Holds one stop description per reel engine and returns one by index, defaulting to the first. If
 * no engines were passed, or the index is past the end, the array lookup throws.
 */
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Games.Common.ReelActions.Dto.StopReel
{
    public class ReelsStopAnimationDto
    {
        public readonly IReadOnlyList<EngineReelsStopAnimationDto> EngineReelsStopAnimationDtos;

        public ReelsStopAnimationDto(params EngineReelsStopAnimationDto[] engineReelsStopAnimationDtos)
        {
            EngineReelsStopAnimationDtos = engineReelsStopAnimationDtos;
        }

        public EngineReelsStopAnimationDto GetEngineReelsStopAnimationDto(int engineIndex = 0)
        {
            return EngineReelsStopAnimationDtos[engineIndex];
        }
    }
}
