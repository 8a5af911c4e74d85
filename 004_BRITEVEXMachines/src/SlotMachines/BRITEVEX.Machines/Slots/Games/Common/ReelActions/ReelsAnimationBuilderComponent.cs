/*
 * Builds reel start and stop animations for one engine. For each reel a virtual filter decides
 * whether the reel gets animations. If it does, every step factory from the action source is
 * called with the engine data and the previous, current and next reel infos, and the results go
 * into one AnimationBuilder. Each reel's actions run in series, while the reels run in parallel
 * with each other. When no reel yields an action, an EmptyIntervalAction is returned. Subclasses
 * narrow the filters or override the public Build methods, as the multi-engine builder does.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.ReelActions
{
	using System.Collections.Generic;
	using DefaultBehavior;
	using Dto;
	using Dto.StartReel;
	using Dto.StopReel;
	using JetBrains.Annotations;
	using Evtero.Actions;
	using Evtero.Actions.Interval;
	using AbstractIntervalAction = Evtero.Actions.AbstractIntervalAction;
	using Slots.Components;
	using Actions.ActionBuilders;

	public class ReelsAnimationBuilderComponent : SlotComponentBase
	{
		#region Fields

		/// <summary>
		/// Supplies the StartReelActions and StopReelActions factories; the array order is the
		/// order in which step builders are added for each reel.
		/// </summary>
		private readonly ReelsActionSourceComponent _reelsActionSourceComponent;

		#endregion

		#region Init

		public ReelsAnimationBuilderComponent(ReelsActionSourceComponent reelsActionSourceComponent)
		{
			_reelsActionSourceComponent = reelsActionSourceComponent;
		}

		#endregion

		#region Build Start Animations

		public virtual AbstractIntervalAction BuildReelsStartAnimation(ReelsStartAnimationDto reelsStartAnimationDto)
		{
			// Only engine 0 is animated here; other engines need an override.
			return BuildEngineStartAnimation(reelsStartAnimationDto.GetEngineReelsStartAnimationDto(0));
		}

		/// <summary>
		/// The default builds animations for every reel.
		/// </summary>
		protected virtual bool ShouldBuildStartAnimationsForReel(EngineReelsStartAnimationDto engineReelsStartAnimationDto, [CanBeNull] ReelStartAnimationInfo previousReelStartAnimationInfo, [NotNull] ReelStartAnimationInfo currentReelStartAnimationInfo, [CanBeNull] ReelStartAnimationInfo nextReelStartAnimationInfo)
		{
			return true;
		}

		protected AbstractIntervalAction BuildEngineStartAnimation(EngineReelsStartAnimationDto engineReelsStartAnimationDto)
		{
			var animationBuilders = new List<AnimationBuilder>(engineReelsStartAnimationDto.ReelStartAnimations.Count);
			for (var i = 0; i < engineReelsStartAnimationDto.ReelStartAnimations.Count; i++)
			{
				// The previous info is null for the first reel and the next info is null for the
				// last. Example: with 3 reels, reel 1 gets reels 0 and 2 as neighbours.
				var previousReelStartAnimationInfo = i > 0 ? engineReelsStartAnimationDto.ReelStartAnimations[i - 1] : null;
				var currentReelStartAnimationInfo = engineReelsStartAnimationDto.ReelStartAnimations[i];
				var nextReelStartAnimationInfo = i < engineReelsStartAnimationDto.ReelStartAnimations.Count - 1 ? engineReelsStartAnimationDto.ReelStartAnimations[i + 1] : null;

				if (ShouldBuildStartAnimationsForReel(engineReelsStartAnimationDto, previousReelStartAnimationInfo, currentReelStartAnimationInfo, nextReelStartAnimationInfo))
				{
					var animationBuilder = new AnimationBuilder();
					for (var j = 0; j < _reelsActionSourceComponent.StartReelActions.Length; j++)
					{
						var startReelActionInfo = _reelsActionSourceComponent.StartReelActions[j];
						// Each entry's Value is called as a factory, and the builder it returns is
						// added to this reel's animation.
						animationBuilder.AddIntervalActionBuilder(startReelActionInfo.Value(engineReelsStartAnimationDto, previousReelStartAnimationInfo, currentReelStartAnimationInfo, nextReelStartAnimationInfo));
					}

					animationBuilders.Add(animationBuilder);
				}
			}

			var intervalActions = GetBuildersAnimation(animationBuilders);
			// An empty list would otherwise become a parallel action with no children, so an
			// EmptyIntervalAction is returned instead.
			if (intervalActions.Count == 0)
			{
				return new EmptyIntervalAction();
			}

			return new ParallelInterval(intervalActions);
		}

		#endregion

		#region Build Stop Animations

		public virtual AbstractIntervalAction BuildReelsStopAnimation(ReelsStopAnimationDto reelsStopAnimationDto)
		{
			// As with start, only engine 0 is stopped by the base builder.
			return BuildEngineReelsStopAnimation(reelsStopAnimationDto.GetEngineReelsStopAnimationDto(0));
		}

		protected virtual bool ShouldBuildStopAnimationsForReel(EngineReelsStopAnimationDto engineReelsStopAnimationDto, [CanBeNull] ReelStopAnimationInfo previousReelStopAnimationInfo, [NotNull] ReelStopAnimationInfo currentReelStopAnimationInfo, [CanBeNull] ReelStopAnimationInfo nextReelStopAnimationInfo)
		{
			return true;
		}

		protected AbstractIntervalAction BuildEngineReelsStopAnimation(EngineReelsStopAnimationDto engineReelsStopAnimationDto)
		{
			var animationBuilders = new List<AnimationBuilder>(engineReelsStopAnimationDto.ReelStopAnimations.Count);
			for (var i = 0; i < engineReelsStopAnimationDto.ReelStopAnimations.Count; i++)
			{
				var previousReelStopAnimationInfo = i > 0 ? engineReelsStopAnimationDto.ReelStopAnimations[i - 1] : null;
				var currentReelStopAnimationInfo = engineReelsStopAnimationDto.ReelStopAnimations[i];
				var nextReelStopAnimationInfo = i < engineReelsStopAnimationDto.ReelStopAnimations.Count - 1 ? engineReelsStopAnimationDto.ReelStopAnimations[i + 1] : null;

				// The same neighbour rule and factory pass as the start animation, driven by
				// StopReelActions.
				if (ShouldBuildStopAnimationsForReel(engineReelsStopAnimationDto, previousReelStopAnimationInfo, currentReelStopAnimationInfo, nextReelStopAnimationInfo))
				{
					var animationBuilder = new AnimationBuilder();
					for (var j = 0; j < _reelsActionSourceComponent.StopReelActions.Length; j++)
					{
						var stopReelActionInfo = _reelsActionSourceComponent.StopReelActions[j];
						animationBuilder.AddIntervalActionBuilder(stopReelActionInfo.Value(engineReelsStopAnimationDto, previousReelStopAnimationInfo, currentReelStopAnimationInfo, nextReelStopAnimationInfo));
					}

					animationBuilders.Add(animationBuilder);
				}
			}

			var intervalActions = GetBuildersAnimation(animationBuilders);
			if (intervalActions.Count == 0)
			{
				return new EmptyIntervalAction();
			}

			return new ParallelInterval(intervalActions);
		}

		#endregion

		#region Helpers

		/// <summary>
		/// Turns each reel's builder into one SeriesAction. Builders that produce no actions are
		/// dropped, so the result can be shorter than the reel list or empty.
		/// </summary>
		protected List<AbstractIntervalAction> GetBuildersAnimation(List<AnimationBuilder> animationBuilders)
		{
			var intervalActions = new List<AbstractIntervalAction>();
			for (var i = 0; i < animationBuilders.Count; i++)
			{
				var actions = animationBuilders[i].BuildAllAnimation();
				if (actions.Count == 0)
				{
					continue;
				}

				intervalActions.Add(new SeriesAction(actions));
			}

			return intervalActions;
		}

		#endregion
	}
}
