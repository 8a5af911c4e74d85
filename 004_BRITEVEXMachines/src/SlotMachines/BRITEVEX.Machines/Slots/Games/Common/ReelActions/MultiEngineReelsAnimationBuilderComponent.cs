/*
 * Builds reel start and stop animations for several engines at once, reading which engines are
 * active from the shared response holder. Start animations are built for every active engine and
 * all run in parallel. Stop animations are grouped by a stop-order configuration: groups run one
 * after another, and inside a group each active engine's stop animation runs in parallel, shifted
 * by a per-position delay, with an optional pause after the group. When no configuration has been
 * set, a single group of all active engines in index order is used.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.ReelActions
{
	using System.Collections.Generic;
	using System.Linq;
	using AnimationActions;
	using global::BRITEVEX.Machines.Slots.Components.MultiEngine;
	using DefaultBehavior;
	using Dto;
	using Dto.StartReel;
	using Dto.StopReel;
	using JetBrains.Annotations;
	using Evtero.Actions.Interval;
	using AbstractIntervalAction = Evtero.Actions.AbstractIntervalAction;
	using Evtero.Ext;
	using Actions.Builders;

	internal class MultiEngineReelsAnimationBuilderComponent : ReelsAnimationBuilderComponent
	{
		#region Fields

		private readonly MultiEngineResponseHolderComponent _multiEngineResponseHolderComponent;
		/// <summary>
		/// Stop-order groups set through SetStopOrderGameFieldsConfiguration; null or empty makes
		/// BuildReelsStopAnimation fall back to GetOrderConfigByActivesEngine.
		/// </summary>
		private SeriesStopOrderGameFieldsDto[] _stopOrderGameFields;

		#endregion

		#region Init

		public MultiEngineReelsAnimationBuilderComponent(ReelsActionSourceComponent reelsActionSourceComponent, MultiEngineResponseHolderComponent multiEngineResponseHolderComponent)
			: base(reelsActionSourceComponent)
		{
			_multiEngineResponseHolderComponent = multiEngineResponseHolderComponent;
		}

		public void SetStopOrderGameFieldsConfiguration(SeriesStopOrderGameFieldsDto[] stopOrderGameFields)
		{
			_stopOrderGameFields = stopOrderGameFields;
		}

		public override AbstractIntervalAction BuildReelsStartAnimation(ReelsStartAnimationDto reelsStartAnimationDto)
		{
			var parallelActionBuilder = ParallelActionBuilder.CreateActionBuilder();

			// The loop index is both the engine index in the active flags and the index passed to
			// GetEngineReelsStartAnimationDto; inactive engines get no animation at all.
			for (var i = 0; i < _multiEngineResponseHolderComponent.ActiveEnginesFromResponse.Length; i++)
			{
				if (_multiEngineResponseHolderComponent.ActiveEnginesFromResponse[i])
				{
					parallelActionBuilder.Add(BuildEngineStartAnimation(reelsStartAnimationDto.GetEngineReelsStartAnimationDto(i)));
				}
			}

			return parallelActionBuilder.Build();
		}

		public SeriesStopOrderGameFieldsDto[] GetOrderConfigByActivesEngine([NotNull] bool[] activeEnginesFromResponse)
		{
			var indexes = new List<int>();
			for (var i = 0; i < activeEnginesFromResponse.Length; i++)
			{
				if (activeEnginesFromResponse[i])
				{
					indexes.Add(i);
				}
			}

			// Example: flags [true, false, true] give indexes [0, 2], returned as the only group,
			// so engines 0 and 2 stop together.
			var result = new SeriesStopOrderGameFieldsDto(0, 0, indexes.ToArray());
			return new[] { result };
		}

		#endregion

		#region Build Stop Animations

		public override AbstractIntervalAction BuildReelsStopAnimation(ReelsStopAnimationDto reelsStopAnimationDto)
		{
			var stopOrderGameFields = _stopOrderGameFields.IsNullOrEmpty()
				? GetOrderConfigByActivesEngine(_multiEngineResponseHolderComponent.ActiveEnginesFromResponse)
				: _stopOrderGameFields;

			var seriesActionBuilder = SeriesActionBuilder.CreateActionBuilder();

			for (var i = 0; i < stopOrderGameFields.Length; i++)
			{
				var stopOrderGameFieldsDto = stopOrderGameFields[i];
				var needDelayGamefieldStop = false;

				var parallelActionBuilder = ParallelActionBuilder.CreateActionBuilder();
				// j walks engine indexes; IndexOf gives j's position inside the group, and that
				// position scales the delay. Example: delayParallelGamefieldStop 200 and group
				// order [2, 0]: engine 0 sits at position 1 and waits 200, engine 2 at position 0
				// waits nothing.
				for (var j = 0; j < _multiEngineResponseHolderComponent.ActiveEnginesFromResponse.Length; j++)
				{
					if (stopOrderGameFieldsDto.Contains(j))
					{
						var index = stopOrderGameFieldsDto.IndexOf(j);
						// Engines listed in the configuration but inactive in the response are
						// skipped, so a group may end up with no animations.
						if (_multiEngineResponseHolderComponent.ActiveEnginesFromResponse[stopOrderGameFieldsDto.parallelOrderIndexes[index]])
						{
							needDelayGamefieldStop = true;

							var delayParallel = stopOrderGameFieldsDto.delayParallelGamefieldStop * index;
							parallelActionBuilder.Add(GetEngineReelsStopAnimation(reelsStopAnimationDto.GetEngineReelsStopAnimationDto(stopOrderGameFieldsDto.parallelOrderIndexes[index]), delayParallel));
						}
					}
				}

				// The group is appended even when nothing was added to it.
				seriesActionBuilder.AppendBuilder(parallelActionBuilder);
				// The pause after a group is added only when the group held at least one active
				// engine and its delayGamefieldStop is positive.
				if (needDelayGamefieldStop && stopOrderGameFieldsDto.delayGamefieldStop > 0)
				{
					needDelayGamefieldStop = false;
					seriesActionBuilder.Add(new DelayAction(stopOrderGameFieldsDto.delayGamefieldStop));
				}
			}

			return seriesActionBuilder.Build();
		}

		/// <summary>
		/// Wraps one engine's stop animation behind a delay; a delay of zero or less returns the
		/// animation unwrapped, so the first engine in a group starts at once.
		/// </summary>
		private AbstractIntervalAction GetEngineReelsStopAnimation(EngineReelsStopAnimationDto engineReelsStopAnimationDto, int parallelDelay)
		{
			var engineReelsStopAnimation = BuildEngineReelsStopAnimation(engineReelsStopAnimationDto);
			if (parallelDelay > 0)
			{
				var seriesActionBuilder = SeriesActionBuilder.CreateActionBuilder();
				seriesActionBuilder.Add(new DelayAction(parallelDelay));
				seriesActionBuilder.Add(engineReelsStopAnimation);
				return seriesActionBuilder.Build();
			}

			return engineReelsStopAnimation;
		}

		#endregion
	}
}
