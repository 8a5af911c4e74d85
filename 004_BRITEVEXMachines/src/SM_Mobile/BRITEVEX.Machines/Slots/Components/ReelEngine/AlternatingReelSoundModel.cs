/*
 * Supplies the reel engine with its sound objects and rotates through the start-spin sounds so
 * that consecutive spins play different ones. GetStartSpinSound first checks whether any
 * start-spin sound is playing. If one is, that sound is returned again; if none is, the index
 * advances once and then holds until a sound is seen playing. The other getters return the objects
 * given to the constructor.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero.AudioPlayers;
using Evtero.Scene;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Components.Infra.ReelsEngine
{
	internal class AlternatingReelSoundModel : IReelSoundModel
	{
		private readonly BaseSoundSceneObject[] _stopReels;
		private readonly List<BaseSoundSceneObject> _startSpinSounds;
		private readonly BaseSoundSceneObject _win;
		private readonly IList<BaseSoundSceneObject> _anticipators;
		private readonly BaseSoundSceneObject _speedUp;
		private readonly Dictionary<string, BaseSoundSceneObject> _customSounds;

		private int _currentStartSpinSoundIndex;
		private bool _wasIndexIncremented;
		private bool _soundStarted;

		/// <summary>
		/// The setter wraps the index around. With three sounds, setting 3 gives 0 and setting -1
		/// gives 2; with an empty list, any value ends as 0.
		/// </summary>
		private int CurrentStartSpinSoundIndex
		{
			get { return _currentStartSpinSoundIndex; }
			set
			{
				_currentStartSpinSoundIndex = value;

				if (_currentStartSpinSoundIndex > _startSpinSounds.Count - 1)
				{
					_currentStartSpinSoundIndex = 0;
				}
				if (_currentStartSpinSoundIndex < 0)
				{
					_currentStartSpinSoundIndex = _startSpinSounds.Count - 1;
				}
			}
		}

		public AlternatingReelSoundModel(BaseSoundSceneObject[] stopReels, List<BaseSoundSceneObject> startSpin, BaseSoundSceneObject win, IList<BaseSoundSceneObject> anticipators, BaseSoundSceneObject speedUp, Dictionary<string, BaseSoundSceneObject> customSounds)
		{
			_stopReels = stopReels;
			_startSpinSounds = startSpin;
			_win = win;
			_anticipators = anticipators;
			_speedUp = speedUp;
			_customSounds = customSounds;

			// Starting at -1 wraps to the last index, so the first increment in GetStartSpinSound
			// lands on sound 0.
			CurrentStartSpinSoundIndex = -1;
			_wasIndexIncremented = false;
			_soundStarted = false;
		}

		public BaseSoundSceneObject[] GetStopReelSounds()
		{
			return _stopReels;
		}

		public BaseSoundSceneObject GetStopReelSound(int reel)
		{
			// Returns null when there are no stop sounds or the reel number is past the end.
			if (_stopReels == null || _stopReels.Length == 0 || reel >= _stopReels.Length)
				return null;
			return _stopReels[reel];
		}

		/// <summary>
		/// Returns the index of the first playing sound, or -1 if none is playing. The first time a
		/// sound is seen playing, it latches _soundStarted and clears _wasIndexIncremented, which
		/// allows the next silent call to advance again. A silent call resets _soundStarted.
		/// </summary>
		private int GetSoundPlayingIndex(IList<BaseSoundSceneObject> soundsList)
		{
			foreach (var sound in soundsList.Where(sound => sound.Player.State == PlayerState.Playing))
			{
				if (!_soundStarted)
				{
					_soundStarted = true;
					_wasIndexIncremented = false;
				}
				return soundsList.IndexOf(sound);
			}
			_soundStarted = false;
			return -1;
		}

		public BaseSoundSceneObject GetCustomSound(string soundName)
		{
			// The dictionary indexer throws KeyNotFoundException for names that were not supplied.
			return _customSounds[soundName];
		}

		public BaseSoundSceneObject GetStartSpinSound()
		{
			if (_startSpinSounds.Count <= 0) return null;

			var currentPlayingIndex = GetSoundPlayingIndex(_startSpinSounds);
			// Trace: on the first call with nothing playing, the index moves to 0 and the
			// increment flag is set. Further silent calls keep returning 0. Once sound 0 is seen
			// playing, the flag clears, so the first silent call after it ends advances to 1.
			if (currentPlayingIndex < 0 && !_wasIndexIncremented)
			{
				CurrentStartSpinSoundIndex++;
				_soundStarted = false;
				_wasIndexIncremented = true;
			}
			else if (currentPlayingIndex >= 0)
			{
				CurrentStartSpinSoundIndex = currentPlayingIndex;
			}
			return _startSpinSounds[CurrentStartSpinSoundIndex];
		}

		public List<BaseSoundSceneObject> GetAllStartSpinSounds()
		{
			return _startSpinSounds;
		}

		public BaseSoundSceneObject GetWinSound()
		{
			return _win;
		}
		/// <param name="reel">reel number (from 0 to +inf)</param>
		/// <param name="anticipator">anticipator number for reel</param>

		public BaseSoundSceneObject GetAnticipatorSound(int reel, int anticipator)
		{
			// Returns null for reels past the end of the anticipator list.
			if (reel >= _anticipators.Count)
				return null;

			return _anticipators[reel];
		}

		public BaseSoundSceneObject GetReelAccelerationSound()
		{
			return _speedUp;
		}
	}
}
