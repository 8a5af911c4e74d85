/*
 * Runs the London sky pick round. The player taps stars, each new pick goes to the processor, and
 * the returned Big Ben index drives a fly animation that advances one of four Big Ben counters
 * until a pick reports the round finished. The counters and the selected-star list are shared by
 * restore, the pick loop and the reminder-sound loop. The scene objects must be resolved in
 * OnInitialize, and _bbCounter must hold its four zeros from Init, before OnStart or OnRestore
 * runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.SceneV2;
using Evtero.SceneV2.Widgets;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;
using NewMinigameEngine.Selections;
using BRITEVEX.Machines.MiniGames.Infra;
using FastString = Evtero.FastString;

namespace BRITEVEX.Machines.MiniGames.MiniGame332.Rounds.LondonSky {
	class LondonRound: SceneBase {
		protected override string ScenePath {
			get { return "bonus/london/round/scene.object"; }
		}

		/// <summary>
		/// Set from every processed pick; PlayPickAgainSound polls it to know when to stop.
		/// </summary>
		private bool _isEndRound = false;

		private const int FlyDuration = 500;
		/// <summary>
		/// The flight starts 570 ms after the particle is placed on the star.
		/// </summary>
		private const int FlyDelay = 500 + 70;
		private const int FinishDelay = 3000;
		private const int HideStarsDelay = 300;
		/// <summary>
		/// The reminder plays after 7000 ms without a new pick, counted down in 500 ms steps, so
		/// after 14 idle steps.
		/// </summary>
		private const int PickSoundDelay = 7000;
		private const int DecreaseTimeStep = 500;
		private const int PeterFlyDelay = 1000;

		/// <summary>
		/// Holds hits per Big Ben index 0–3, and the value picks the static_/step_ state, so a
		/// third hit on one tower shows step_3.
		/// </summary>
		private readonly List<int> _bbCounter = new List<int>(4);
		/// <summary>
		/// Holds the star indexes already picked; taps on these are ignored, and Finish leaves
		/// these stars undimmed.
		/// </summary>
		private readonly List<int> _starsSelected = new List<int>(12);

		private SelectionItem[] _stars;
		private SceneObject[] _bigBens;
		private SceneObject _flyPartical;
		private SceneObject _bbPartical;
		private SceneObject _itemSound;
		private SceneObject _pickSound;

		protected override void OnInitialize() {
			_stars = Scene.Select<AbstractButton>("item_{0}", 12).Select(b => new SelectionItem(b)).ToArray();
			// Three Big Bens come from the pattern and bb_3 is appended as the fourth; the click
			// animation treats index 3 as the big win.
			_bigBens = Scene.Select<SceneObject>("bb_{0}", 3).Union(Scene.ById<SceneObject>("bb_3")).ToArray();
			_flyPartical = Scene.ById("fly_partical");
			_bbPartical = Scene.ById("bb_partical");
			_itemSound = Scene.ById("item_sound");
			_pickSound = Scene.ById("pick_sound");
		}

		public void ResetParticles() {
			_flyPartical.FindByType<ParticleSceneObject>().First().Reset();
		}

		protected override void Init() {
			// Four zeros, so indexes 0–3 can be incremented directly.
			_bbCounter.AddRange(Enumerable.Repeat(0, 4));
		}

		public void OnStart(LondonStartDto dto) {
			SetBigBenValues(dto.BigBenValues);
		}

		public void OnRestore(LondonRestoreDto dto) {
			SetBigBenValues(dto.BigBenValues);
			// Icons[i] is the Big Ben index for star SelectedIndexes[i], and the counts are
			// rebuilt from them: two icons equal to 1 give static_2 on _bigBens[1].
			_starsSelected.AddRange(dto.SelectedIndexes);
			foreach(int icon in dto.Icons) {
				_bbCounter[icon]++;
			}
			for(int i = 0; i < _bbCounter.Count; i++) {
				if(_bbCounter[i] > 0) {
					_bigBens[i].ToState(String.Format("static_{0}", _bbCounter[i]));
				}
			}
			for(int i = 0; i < dto.Icons.Length; i++) {
				_stars[dto.SelectedIndexes[i]].Item.AllById("star_color").ToState(String.Format("color_{0}", dto.Icons[i]));
				_stars[dto.SelectedIndexes[i]].ChangeState("win_static");
				_stars[dto.SelectedIndexes[i]].Item.IsTouchable = false;
			}
		}

		private void SetBigBenValues(int[] bigBenValues) {
			// Only the first three Big Bens get a value; the fourth keeps its scene text.
			for(int i = 0; i < 3; i++) {
				_bigBens[i].ChangeText(bigBenValues[i]);
			}
		}

		/// <summary>
		/// Shared countdown, reset on each new pick and after each reminder.
		/// </summary>
		private int _timeToPlayPickSound = PickSoundDelay;

		/// <summary>
		/// Starts the reminder loop without awaiting it, then reads taps one at a time. Each new
		/// pick is processed and fully animated before the next tap is read. The loop ends when a
		/// pick reports Finished, and the method returns whether free spins were won.
		/// </summary>
		public async Task<bool> WaitForResult(Processor processor) {
			PlayPickAgainSound();
			var selection = new Selection(_stars.Select(b => b.Item));
			var converter = new StarConverter();
			StarDto dto = null;
			do {
				var result = await selection.SelectionResult();
				if(!_starsSelected.Contains(result.SelectedIndex)) {
					_timeToPlayPickSound = PickSoundDelay;
					dto = await processor.Process(result, converter);
					// The counter is raised before the animation, so the first hit on a tower
					// animates step_1.
					_starsSelected.Add(dto.SelectedIndex);
					_bbCounter[dto.BigBenIndex]++;
					_isEndRound = dto.Finished;
					await StartClickAnimation(dto);
				}
			}
			while(dto.Finished != true);
			await Finish(dto);

			return dto.WinFreeSpins;
		}

		private async Task StartClickAnimation(StarDto dto) {
			_itemSound.ToState("default");
			_stars[dto.SelectedIndex].Item.AllById("star_color").ToState(String.Format("color_{0}", dto.BigBenIndex));
			_itemSound.ToState(3 == dto.BigBenIndex ? "big_win" : "win");
			_stars[dto.SelectedIndex].ChangeState("win");

			// Snaps the particle onto the tapped star over 10 ms before the flight.
			_flyPartical.Move(_stars[dto.SelectedIndex].Item, 10);
			await Scene.WaitAsync(FlyDelay);
			_flyPartical.ToState(String.Format("play_{0}", dto.BigBenIndex));
			await _flyPartical.MoveAsync(_bigBens[dto.BigBenIndex], FlyDuration);
			_flyPartical.ToState("default");
			_bbPartical.Model.Position = _bigBens[dto.BigBenIndex].Model.Position;
			_bbPartical.ToState("play");
			// Awaited, so the next tap waits for the Big Ben step animation to end.
			await _bigBens[dto.BigBenIndex].ToStateAsync(String.Format("step_{0}", _bbCounter[dto.BigBenIndex]));

			ResetParticles();
		}

		private async Task Finish(StarDto dto) {
			// Here Icons covers every star position, revealing what each unpicked star held.
			for(int i = 0; i < dto.Icons.Length; i++) {
				if(!_starsSelected.Contains(i)) {
					_stars[i].Item.AllById("star_color").ToState(String.Format("color_{0}", dto.Icons[i]));
					_stars[i].ChangeState("dimmed");
				}
			}

			// On a win the characters play anim_2 and all stars are hidden 300 ms later; otherwise
			// anim_1 plays at once.
			if(dto.WinFreeSpins) {
				await Scene.WaitAsync(PeterFlyDelay);
				Scene.ById("peter_wendy").ToState(String.Format("anim_{0}", 2));
				await Scene.WaitAsync(HideStarsDelay);
				foreach(SelectionItem star in _stars) {
					star.Item.Visible = false;
				}
			}
			else {
				Scene.ById("peter_wendy").ToState(String.Format("anim_{0}", 1));
			}
			await Scene.WaitAsync(FinishDelay);
		}

		public void TurnOnBackgroundMusic() {
			Scene.ById("bg_sound").ToState("on");
			Scene.ById("voice_sound").ToState("on");
		}

		public void TurnOffBackgroundMusic() {
			Scene.ById("bg_sound").ToState("off");
		}

		private async void PlayPickAgainSound() {
			while(!_isEndRound) {
				if(_timeToPlayPickSound <= 0) {
					// Plays play_1 once any star has been picked, and play_0 before the first
					// pick.
					_pickSound.ToState(String.Format("play_{0}", _starsSelected.Any() ? 1 : 0));
					_timeToPlayPickSound = PickSoundDelay;
				}

				await Scene.WaitAsync(DecreaseTimeStep);
				// Example: 7000 minus fourteen steps of 500 reaches 0, and the reminder plays on
				// the next pass.
				_timeToPlayPickSound -= DecreaseTimeStep;
			}
		}
	}
}
