/*
 * Reel sound model that cycles through several start-spin sounds. The base receives null for its
 * start-spin sound, so base.GetStartSpinSound is reached only when the index falls outside the
 * array, such as when there are zero sounds.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero.Scene;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Components.Sounds
{
	class NSoundsReelSoundModel : DefaultReelSoundModel
	{
		private readonly BaseSoundSceneObject[] _startSpin;
		private int _index;

		public NSoundsReelSoundModel(
			BaseSoundSceneObject[] stopReels, 
			IEnumerable<BaseSoundSceneObject> startSpin, 
			BaseSoundSceneObject win, 
			IList<BaseSoundSceneObject> anticipators, 
			BaseSoundSceneObject speedUp
		) : base(stopReels, null, win, anticipators, speedUp)
		{
			_startSpin = startSpin.ToArray();
		}

		public override BaseSoundSceneObject GetStartSpinSound()
		{
			if (_index < 0 || _index >= _startSpin.Length)
			{
				return base.GetStartSpinSound();
			}
			
			return _startSpin[_index];
		}

		public void SwitchSound()
		{
			// Pre-increments and then wraps, so three sounds give the index sequence 0, 1, 2, 0.
			_index = ++_index % _startSpin.Length;
		}
	}
}
