/*
 * Limits the base builder to reels that are flagged to move. Start animations are built only for
 * reels whose ShouldStart is set, and stop animations only for reels whose ShouldStop is set.
 * Other reels get no actions, and when no reel qualifies the base returns an EmptyIntervalAction.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.ReelActions.StickedReels
{
	using DefaultBehavior;
	using Dto.StartReel;
	using Dto.StopReel;
	using JetBrains.Annotations;

	public class StickedReelsAnimationBuilderComponent : ReelsAnimationBuilderComponent
	{
		public StickedReelsAnimationBuilderComponent(ReelsActionSourceComponent reelsActionSourceComponent)
			: base(reelsActionSourceComponent)
		{
		}

		protected override bool ShouldBuildStartAnimationsForReel(EngineReelsStartAnimationDto engineReelsStartAnimationDto, [CanBeNull] ReelStartAnimationInfo previousReelStartAnimationInfo, [NotNull] ReelStartAnimationInfo currentReelStartAnimationInfo, [CanBeNull] ReelStartAnimationInfo nextReelStartAnimationInfo)
		{
			return currentReelStartAnimationInfo.Reel.ShouldStart;
		}

		protected override bool ShouldBuildStopAnimationsForReel(EngineReelsStopAnimationDto engineReelsStopAnimationDto, [CanBeNull] ReelStopAnimationInfo previousReelStopAnimationInfo, [NotNull] ReelStopAnimationInfo currentReelStopAnimationInfo, [CanBeNull] ReelStopAnimationInfo nextReelStopAnimationInfo)
		{
			return currentReelStopAnimationInfo.Reel.ShouldStop;
		}
	}
}
