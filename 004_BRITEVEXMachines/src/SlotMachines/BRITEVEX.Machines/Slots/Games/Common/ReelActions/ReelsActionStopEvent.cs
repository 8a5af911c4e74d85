/*
 * An event that carries the reel stop animation data; the field is set once in the constructor.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.ReelActions
{
	using Dto.StopReel;
	using Core.Controllers.Infra.Events;

	public class ReelsActionStopEvent : IEvent
	{
		public readonly ReelsStopAnimationDto ReelsStopAnimationDto;

		public ReelsActionStopEvent(ReelsStopAnimationDto reelsStopAnimationDto)
		{
			ReelsStopAnimationDto = reelsStopAnimationDto;
		}
	}
}
