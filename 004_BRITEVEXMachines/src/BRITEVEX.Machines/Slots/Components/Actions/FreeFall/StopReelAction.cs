/*
 * Stops one reel's entities from the bottom row upward, each on its winTapes value, staggered by
 * SpinStopDelay. After the last stop command it plays the reel's stop sound. The action finishes
 * only when all LineCount entities on that reel have raised EntityStoped.
 */
using System.Collections.Generic;
using Evtero.Actions;
using Evtero.Entities;
using ReelsEngine;
using ReelsEngine.BaseGame.Config;
using BRITEVEX.Machines.Slots.Components.Actions.Sounds;

namespace BRITEVEX.Machines.Slots.Components.Actions.FreeFall
{
	internal class StopReelAction : BaseAction
	{
		private readonly AbstractIntervalAction _action;

		internal StopReelAction(ReelEngine engine, int reel, List<int> winTapes, ISpinConfig config, IReelSoundModel sounds)
		{
			var resultList = new List<AbstractIntervalAction>
			{
				new EmptyAction {Duration = reel*config.SpinStopDelay}
			};
			for (var i = engine.ReelConfig.LineCount - 1; i >= 0; i--)
			{
				var closereLine = i;

				resultList.Add(new FuncAction(() =>
				{

					// winTapes is indexed by row, so it needs at least LineCount entries.
					engine.StopEntity(reel, closereLine, winTapes[closereLine]);
				}));
				resultList.Add(new EmptyAction {Duration = config.SpinStopDelay});
			}

			// Played right after the last stop command is issued, not when the stop events arrive.
			resultList.Add(new PlaySoundAction(sounds.GetStopReelSound(reel)));

			var wait = new EmptyAction();
			wait.Duration = float.NegativeInfinity;

			// Counts down this reel's stop events only. At zero, the handler ends the wait and
			// unsubscribes.
			var countEntityInReel = engine.ReelConfig.LineCount;
			System.Action<Entity> onEntityStoped = null;
			onEntityStoped = entity =>
			{
				var reelIndex = engine.EntitiesEngine.GetComponentIndex(ReelsEngine.Components.ComponentNames.ReelIndex);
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
				engine.EntityStoped -= onEntityStoped;
			};
			engine.EntityStoped += onEntityStoped;
			var parallelAction = new SequenceAction(resultList);

			_action = new ParallelAction(wait, parallelAction);
		}

		protected override AbstractIntervalAction Build()
		{
			return _action;
		}
	}
}
