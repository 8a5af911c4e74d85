/*
 * Stops every reel in parallel, each onto its own column of _viewReels, through StopReelAction.
 * The start-spin sound fades out only after the parallel group finishes, and the group finishes
 * only when every reel reports all its entities stopped.
 */
using System.Collections.Generic;
using Evtero.Actions;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.Config;
using BRITEVEX.Machines.Slots.Components.Actions.Sounds;

namespace BRITEVEX.Machines.Slots.Components.Actions.FreeFall
{
	internal class SlotStopAction : BaseAction
	{
		private readonly ReelEngine _engine;
		private readonly List<List<int>> _viewReels;
		private readonly ISpinConfig _config;
		private readonly IReelSoundModel _sounds;

		internal SlotStopAction(ReelEngine engine, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds)
		{
			_engine = engine;
			_viewReels = viewReels;
			_config = config;
			_sounds = sounds;
		}

		protected override AbstractIntervalAction Build()
		{
			var stopActionList = new List<AbstractIntervalAction>();
			for (var i = 0; i < _engine.ReelConfig.ReelCount; i++)
			{
				var reel = i;
				stopActionList.Add(new StopReelAction(_engine, reel, _viewReels[reel], _config, _sounds));
			}

			// Each StopReelAction subscribes to EntityStoped when it is constructed here in Build,
			// so the fade cannot start before the reels settle.
			return new SequenceAction(new ParallelAction(stopActionList), new FadeStopSoundAction(_sounds.GetStartSpinSound()));
		}
	}
}
