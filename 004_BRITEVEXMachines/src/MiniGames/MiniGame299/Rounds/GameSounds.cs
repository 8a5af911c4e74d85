/*
 * Looks up the bonus round's sound objects in a scene file and plays them on request. All fields
 * are set only in OnInitialize, so every play method depends on it having run first. Three
 * background tracks are switched by index, and each of the other effects has its own method.
 */
using System.Linq;
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;

namespace BRITEVEX.Machines.MiniGames.MiniGame299.Rounds
{
	internal class GameSounds : SceneBase
	{
		private BaseSoundSceneObject[] _backgroundSound;
		private BaseSoundSceneObject _rollingDice;
		private BaseSoundSceneObject _surferSurf;
		private BaseSoundSceneObject _rollAgain;
		private BaseSoundSceneObject _jackpot;
		private BaseSoundSceneObject _startBonusGame;
		private BaseSoundSceneObject _click;
		private BaseSoundSceneObject _stopSerfer;

		protected override string ScenePath
		{
			get { return "bonus/round/sounds.object"; }
		}

		protected override void OnInitialize()
		{
			// Looks up the tracks by the ids bonus_music_1 to bonus_music_3, so valid indexes are
			// 0 to 2.
			_backgroundSound = Enumerable.Range(1, 3).Select(
				i => Scene.ById($"bonus_music_{i}").GetFirstChild<BaseSoundSceneObject>()
				).ToArray();
			_startBonusGame = Scene.ById("bonus_voice").GetFirstChild<BaseSoundSceneObject>();
			_rollingDice = Scene.ById("rolling_dice").GetFirstChild<BaseSoundSceneObject>();
			_surferSurf = Scene.ById("surfer_surf_single").GetFirstChild<BaseSoundSceneObject>();
			_rollAgain = Scene.ById("win_roll_again").GetFirstChild<BaseSoundSceneObject>();
			_jackpot = Scene.ById("win_jackpot").GetFirstChild<BaseSoundSceneObject>();
			_click = Scene.ById($"item_{1}").GetFirstChild<BaseSoundSceneObject>();
			_stopSerfer = Scene.ById($"item_{3}").GetFirstChild<BaseSoundSceneObject>();
		}

		public void RollingDicePlay()
		{
			_rollingDice.Play();
		}

		public void SurfingPlay()
		{
			// Unlike the other effects, this sound is stopped before each Play.
			_surferSurf.Stop();
			_surferSurf.Play();
		}

		public void RollAgainPlay()
		{
			_rollAgain.Play();
		}

		public void JackpotPlay()
		{
			_jackpot.Play();
		}

		public void StartBonusGamePlay()
		{
			_startBonusGame.Play();
		}

		public void ClickPlay()
		{
			_click.Play();
		}

		public void StopSurferPlay()
		{
			_stopSerfer.Play();
		}

		/// <summary>
		/// Indexes of 3 or more are ignored. Only the track at index-1 is stopped, so switching to
		/// 2 stops track 1 and leaves track 0 untouched.
		/// </summary>
		public void SwitchBackgroundSound(int index)
		{
			if (index < _backgroundSound.Length)
			{
				var previous = index - 1;
				if (previous >= 0)
				{
					_backgroundSound[previous].Stop();
				}
				// Only the selected track is set to loop.
				_backgroundSound[index].Loop = true;
				_backgroundSound[index].Play();
			}
		}

		public void StopBackgroundSound()
		{
			foreach (var sound in _backgroundSound)
			{
				sound.Stop();
			}
		}
	}
}
