/*
 * Starts one reel's entities from the bottom row upward, staggered by SpinStartDelay. The action
 * completes only when every entity on that reel has reported the end of its acceleration.
 */
using System.Collections.Generic;
using Evtero;
using Evtero.Actions;
using Evtero.Entities;
using ReelsEngine;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.Components;

namespace BRITEVEX.Machines.Slots.Components.Actions.FreeFall
{
	internal class StartReelAction : BaseAction
	{
		private readonly AbstractIntervalAction _action;

		public StartReelAction(ReelEngine engine, int reel, ISpinConfig spinConfig)
		{
			var resultList = new List<AbstractIntervalAction>
			{
				new EmptyAction {Duration = reel*spinConfig.SpinStartDelay}
			};
			for (var i = engine.ReelConfig.LineCount - 1; i >= 0; i--)
			{
				var closureLine = i;
				resultList.Add(new FuncAction(() =>
				{

					engine.StartEntity(reel, closureLine, new Vector2D(0, spinConfig.SpinSpeed),
						spinConfig.AccelerationDuration);
				}));
				resultList.Add(new EmptyAction {Duration = spinConfig.SpinStartDelay});
			}

			var wait = new EmptyAction();
			// The wait does not end by time. The handler ends it explicitly once the last entity
			// on the reel has accelerated.
			wait.Duration = float.NegativeInfinity;

			// The counter starts at LineCount and counts only events whose ReelIndex component
			// matches this reel. The subscription is made in the constructor, so events raised
			// before Build are counted as well.
			var countEntityInReel = engine.ReelConfig.LineCount;
			System.Action<Entity> onEntityAccelerated = null;
			onEntityAccelerated = entity =>
			{
				var reelIndex = engine.EntitiesEngine.GetComponentIndex(ComponentNames.ReelIndex);
				var entityReel = entity.Get<int>(reelIndex);
				if (entityReel != reel)
				{
					return;
				}
				countEntityInReel--;
				if (countEntityInReel != 0)
				{
					return;
				}
				wait.End();
				engine.EntityAccelerated -= onEntityAccelerated;
			};
			engine.EntityAccelerated += onEntityAccelerated;

			var parallelAction = new SequenceAction(resultList);

			_action = new ParallelAction(wait, parallelAction);
		}

		protected override AbstractIntervalAction Build()
		{
			return _action;
		}
	}
}
