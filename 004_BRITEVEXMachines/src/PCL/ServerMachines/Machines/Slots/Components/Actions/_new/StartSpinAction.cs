/*
 * Composes the start of a spin as a strict sequence: stop anticipators on every reel, clear drawn
 * lines, start the spin sound on loop, then launch the reels. Because of this order the looped
 * sound begins before the first reel's start delay. The whole action finishes only when the reel
 * launch sequence has waited for acceleration.
 */
using Evtero;
using Evtero.Actions;
using ReelsEngine;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Slots.Components.Actions.Lines;
using BRITEVEX.Machines.Slots.Components.Actions.Sounds;
using Evtero.Scene;

namespace BRITEVEX.Machines.Slots.Components.Actions
{
	internal class StartSpinAction : BaseAction
	{
		private readonly ReelEngine _engine;
		private readonly IReelAnimationActivator _anticipatorActivator;
		private readonly IAnticipationConfig _config;
		private readonly IReelsLinesObject _lineRenderer;
		/// <summary>
		/// May be null; the looped play action then sets nothing and plays nothing.
		/// </summary>
		private readonly BaseSoundSceneObject _sound;
		private readonly ISpinConfig _spinConfig;

		public StartSpinAction(ReelEngine engine, IReelAnimationActivator anticipatorActivator, IAnticipationConfig config, IReelsLinesObject lineRenderer, BaseSoundSceneObject sound, ISpinConfig spinConfig)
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
			return new SequenceAction(
				new StopAnticipationAction(_engine, _anticipatorActivator, _config),
				new ClearLinesAction(_lineRenderer),
				new PlaySoundLoopedAction(_sound),
				new SpinAction(_engine, _spinConfig)
			);
		}

	}
}
