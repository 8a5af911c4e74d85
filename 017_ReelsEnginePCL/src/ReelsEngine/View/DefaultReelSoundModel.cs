/*
 * Holds the sounds for reel events (per-reel stops, spin start, win, per-reel anticipation and
 * speed-up) and hands them out on request. The second constructor casts SoundPlayerNode inputs to
 * BaseSoundSceneObject, keeps null collections null, and forwards to the first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Scene;
using Evtero.Scene.V3;

namespace ReelsEngine
{
	public class DefaultReelSoundModel : IReelSoundModel
	{
		private BaseSoundSceneObject[] _stopReels;
		private BaseSoundSceneObject _startSpin;
		private BaseSoundSceneObject _win;
		private IList<BaseSoundSceneObject> _anticipators;
		private BaseSoundSceneObject _speedUp;
		
		public DefaultReelSoundModel(BaseSoundSceneObject[] stopReels, BaseSoundSceneObject startSpin, BaseSoundSceneObject win,
		                             IList<BaseSoundSceneObject> anticipators, BaseSoundSceneObject speedUp)
		{
			_stopReels = stopReels;
			_startSpin = startSpin;
			_win = win;
			_anticipators = anticipators;
			_speedUp = speedUp;
		}

		public DefaultReelSoundModel(SoundPlayerNode[] stopReels, SoundPlayerNode startSpin, SoundPlayerNode win,
		                             IList<SoundPlayerNode> anticipators, SoundPlayerNode speedUp)
			: this(stopReels == null ? null : stopReels.Select(s => (BaseSoundSceneObject)s).ToArray(), startSpin, win,
			       anticipators == null ? null : anticipators.Select(s => (BaseSoundSceneObject)s).ToList(), speedUp)
		{
		}
		
		public BaseSoundSceneObject[] GetStopReelSounds()
		{
			// Returns the stored array itself, so changes made through it affect this model.
			return _stopReels;
		}

		public virtual BaseSoundSceneObject GetStopReelSound(int reel)
		{
			// Returns null when there are no stop sounds or the reel is past the end.
			if (_stopReels == null || _stopReels.Length == 0 || reel >= _stopReels.Length)
			{
				return null;
			}
			return _stopReels[reel];
		}

		public virtual BaseSoundSceneObject GetStartSpinSound()
		{
			return _startSpin;
		}

		public virtual BaseSoundSceneObject GetWinSound()
		{
			return _win;
		}

		public virtual BaseSoundSceneObject GetAnticipatorSound(int reel, int anticipator)
		{
			// The sound is chosen by reel alone, and a reel past the list gives null. The
			// anticipator argument is not used here.
			if (reel < _anticipators.Count)
			{
				return _anticipators[reel];
			}
			return null;
		}

		public virtual BaseSoundSceneObject GetReelAccelerationSound()
		{
			return _speedUp;
		}
	}
}
