/*
 * Begins a spin. In sequence, it stops anticipation, clears drawn lines, starts the looped spin
 * sound, and then starts all reels in parallel. The StartReelActions are created inside Build, so
 * their acceleration handlers subscribe only when Build runs.
 */
using System.Collections.Generic;
using Evtero.Actions;
using Evtero.Scene;
using ReelsEngine;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Slots.Components.Actions.Lines;
using BRITEVEX.Machines.Slots.Components.Actions.Sounds;

namespace BRITEVEX.Machines.Slots.Components.Actions.FreeFall
{
	internal class StartSpinAction : BaseAction
	{
		private ReelEngine _engine;
		private IReelAnimationActivator _anticipatorActivator;
		private IAnticipationConfig _config;
		private IReelsLinesObject _lineRenderer;
		private BaseSoundSceneObject _sound;
		private ISpinConfig _spinConfig;

		public StartSpinAction(ReelEngine engine, IReelAnimationActivator anticipatorActivator, IAnticipationConfig config,
			IReelsLinesObject lineRenderer, BaseSoundSceneObject sound, ISpinConfig spinConfig)
		{
			_engine = engine;
			_anticipatorActivator = anticipatorActivator;
			_config = config;
			_lineRenderer = lineRenderer;
			_sound = sound;
			_spinConfig = spinConfig;
		}

		protected override AbstractIntervalAction Build()
		{
			var resultList = new List<AbstractIntervalAction>();
			for (var i = 0; i < _engine.ReelConfig.ReelCount; i++)
			{
				var reel = i;
				// Each reel delays its start in proportion to its index, which makes the reels
				// start one after another even though they run in parallel.
				resultList.Add(new StartReelAction(_engine, reel, _spinConfig));
			}
			return new SequenceAction(new StopAnticipationAction(_engine, _anticipatorActivator, _config), new ClearLinesAction(_lineRenderer),
				new PlaySoundLoopedAction(_sound), new ParallelAction(resultList));
		}
	}
}
