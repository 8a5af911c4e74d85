/*
 * An event that carries the reel start animation data; the field is readonly and is set only by
 * the constructor.
 */
using Core.Controllers.Infra.Events;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions.Dto.StartReel;

namespace BRITEVEX.Machines.Slots.Games.Common.ReelActions
{
	public class ReelsActionStartEvent : IEvent
	{
		public readonly ReelsStartAnimationDto ReelsStartAnimationDto;

		public ReelsActionStartEvent(ReelsStartAnimationDto reelsStartAnimationDto)
		{
			ReelsStartAnimationDto = reelsStartAnimationDto;
		}
	}
}
