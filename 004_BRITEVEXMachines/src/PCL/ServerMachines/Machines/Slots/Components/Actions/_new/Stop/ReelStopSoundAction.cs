/*
 * Plays a per-reel sound each time the engine raises ReelDirectionChange for a reel during one
 * slot stop. The returned action only subscribes both handlers; the slot-stopped handler removes
 * both, so listening ends when the slots stop.
 */
using System;
using Evtero.Actions;
using Evtero.Scene;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Components.Actions.Stop
{
	internal class ReelStopSoundAction : BaseAction
	{
		private readonly ReelEngine _engine;
		private readonly BaseSoundSceneObject[] _sounds;

		internal ReelStopSoundAction(ReelEngine engine, BaseSoundSceneObject[] sounds)
		{
			_engine = engine;
			_sounds = sounds;
		}

		protected override AbstractIntervalAction Build()
		{
			Action<int> onReelStop = reel =>
			{
				// _sounds is indexed by reel number; a null entry leaves that reel silent.
				var reelSound = _sounds[reel];
				if (reelSound == null)
					return;
				reelSound.Play();
			};

			// Declared before assignment so the lambda can refer to itself when unsubscribing.
			Action onSlotStop = null;

			onSlotStop = () =>
			{
				_engine.ReelDirectionChange -= onReelStop;
				_engine.SlotsStoped -= onSlotStop;
			};

			var startingAction = new FuncAction(() =>
			{
				_engine.ReelDirectionChange += onReelStop;
				_engine.SlotsStoped += onSlotStop;
			}, true);

			return startingAction;
		}
	}
}
