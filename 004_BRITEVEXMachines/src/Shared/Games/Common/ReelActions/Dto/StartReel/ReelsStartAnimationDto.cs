/*
 * Holds one start-animation bundle per reel engine, in the order passed to the constructor.
 */
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Games.Common.ReelActions.Dto.StartReel
{
    public class ReelsStartAnimationDto
    {
        public readonly IReadOnlyList<EngineReelsStartAnimationDto> EngineReelsStartAnimationDtos;

        public ReelsStartAnimationDto(params EngineReelsStartAnimationDto[] engineReelsStartAnimationDtos)
        {
            EngineReelsStartAnimationDtos = engineReelsStartAnimationDtos;
        }

        /// <summary>
        /// The default index 0 picks the first engine, so the constructor must have received at
        /// least one bundle.
        /// </summary>
        public EngineReelsStartAnimationDto GetEngineReelsStartAnimationDto(int engineIndex = 0)
        {
            return EngineReelsStartAnimationDtos[engineIndex];
        }
    }
}
