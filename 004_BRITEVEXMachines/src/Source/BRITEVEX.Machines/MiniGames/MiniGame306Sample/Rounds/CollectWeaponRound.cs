/*
 * Runs one pick-a-ball round of a minigame scene, where twelve buttons matched by the btn_{0}
 * pattern become balls. WaitForResult waits for each pick, sends it to a Processor, and uses the
 * returned BallDto to choose the win-points, win-life or lose handler. Those handlers animate the
 * ball, the shared CharacterPanel and scene nodes. The weapon count given to the constructor is
 * the starting total: win-life picks raise it, and the round ends when it reaches 4 or on a lose
 * pick. OnRestore replays earlier picks onto balls built by OnInitialize.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Evtero.Scene;
using Evtero.SceneV2;
using Evtero.SceneV2.Widgets;
using NewMinigameEngine.Animations;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;
using NewMinigameEngine.Selections;
using BRITEVEX.Machines.MiniGames.Infra;

namespace BRITEVEX.Machines.MiniGames.MiniGame306Sample.Rounds
{
	public class CollectWeaponRound : SceneBase
	{
		private readonly CharacterPanel _panel;
		private readonly int _personIndex;
		/// <summary>
		/// Not readonly because win-life picks increment it; WaitForResult returns the final value.
		/// </summary>
		private      int _weaponCount;

		private Ball[] _balls;

		private SceneObject _soundItem;

		protected override string ScenePath
		{
			get
			{
				return "bonus/round1/round1.object";
			}
		}

		public CollectWeaponRound(CharacterPanel panel, int personIndex, int weaponCount)
		{
			_panel = panel;
			_personIndex = personIndex;
			_weaponCount = weaponCount;
		}

		protected override void OnInitialize()
		{
			_balls = PatternNodeSelector.Select<AbstractButton>(Scene, "btn_{0}", 12)
				.Select(b => new Ball(b, string.Format("item_{0}", _personIndex))).ToArray();
			_soundItem = Scene.ById("sound_item");
		}

		protected override void Init()
		{
			Scene.ById("startText").ById("weapons_select").ToState(string.Format("item_{0}", _personIndex));
			Scene.ById("sound_bg").ToState("start");
		}

		public void OnRestore(RestoreDto dto)
		{
			// The three dto lists are read at the same position, so Values and States need at
			// least as many entries as SelectedIndexes, and each index must fall within the ball
			// array.
			for (var i = 0; i < dto.SelectedIndexes.Count; i++)
			{
				var ball = _balls[dto.SelectedIndexes[i]];
				// Restored balls become untouchable so they cannot be picked again.
				ball.Item.IsTouchable = false;
				ball.SetAmount((long)dto.Values[i]);
				ball.ChangeState(dto.States[i].String);
			}
		}

		public Task OpenAsync()
		{
			return Task.Delay(10);
		}

		private async Task DimAllBalls(BallDto ballDto)
		{
			// Sets every ball's text from the dto icons before moving all balls into their dim
			// states.
			_balls.Select(b => b.Item).ChangeText(ballDto.Icons);
			await _balls.Select(b => b.Item).ToStateAsync(ballDto.DimStates, "up");
		}

		public async Task<int> WaitForResult(Processor processor)
		{
			var selection = new Selection(_balls.Select(x => x.Item));
			var converterData = new CollectWeaponsConverter();
			var isContinue = true;
			do
			{
				var choice = await selection.SelectionResult();
				var ballDto = await processor.Process<BallDto>(choice, converterData);

				// Matched by reference against the picked button; the handlers use the result
				// without a null check.
				var selectedBall =
					_balls.FirstOrDefault(b => b.Item == choice.SelectedObject);

				switch (ballDto.BallType)
				{
					case BallDto.BallTypes.WinPoints:
						await ProcessWinPoints(ballDto, selectedBall);
						break;
					case BallDto.BallTypes.WinLife:
						await ProcessWinLife(ballDto, selectedBall);
						_weaponCount += 1;
						// Example: starting at 1, three win-life picks take the count to 2, 3 and
						// then 4, which ends the loop.
						isContinue = _weaponCount != 4;
						break;
					case BallDto.BallTypes.Lose:
						await ProcessLoseCollectWeaponsScene(ballDto, selectedBall);
						isContinue = false;
						break;
				}
			}
			while (isContinue);

			// Stops the selection from handling the balls once the round is over.
			selection.Unsubscribe();

			return _weaponCount;
		}

		private async Task ProcessWinLife(BallDto ballDto, Ball selectedBall)
		{
			SoundItemBigWin();
			await selectedBall.ChangeStateAsync("big_win");

			// Runs before WaitForResult increments the count, so a value of 3 here means this pick
			// is the fourth weapon, which triggers the battle intro.
			await _panel.FlyWithParticleWinLife(selectedBall.Item, _weaponCount);
			if (_weaponCount == 3)
			{
				Scene.ById("wolf_start").ToState("start");
				await DimAllBalls(ballDto);
				await Scene.ById("battle_begins").ToStateAsync("start");
			}

			SoundItemDefault();
		}

		private async Task ProcessWinPoints(BallDto ballDto, Ball selectedBall)
		{
			SoundItemWin();

			_panel.SoundIncreaseDefault();
			_panel.SoundFlyDefault();

			selectedBall.SetAmount(ballDto.LevelAmount);
			await selectedBall.ChangeStateAsync("win");
			await _panel.FlyWithParticleWinAmount(selectedBall.Item, ballDto.LevelAmount);
			await _panel.SetTotalWinAnimated(ballDto.TotalWin);

			SoundItemDefault();
		}

		private async Task ProcessLoseCollectWeaponsScene(BallDto ballDto, Ball selectedBall)
		{
			SoundItemLose();
			await selectedBall.ChangeStateAsync("lose");
			await DimAllBalls(ballDto);
			Scene.ById("wolf_start").ToState("start");
			_panel.ShowLossAnimation(_weaponCount);
			Scene.ById("sound_bg").ToState("default");
			await Scene.ById("battle_begins").ToStateAsync("start");
			SoundItemDefault();
		}

		public async Task RunFinishAnimationAsync()
		{
			await Scene.ById("transition_bg").ToStateAsync("start");
		}

		/// <summary>
		/// Every outcome handler sets a sound state first and then returns it to default at the
		/// end.
		/// </summary>
		private void SoundItemBigWin()
		{
			_soundItem.ToState("big_win");
		}
		private void SoundItemWin()
		{
			_soundItem.ToState("win");
		}

		private void SoundItemLose()
		{
			_soundItem.ToState("lose");
		}

		private void SoundItemDefault()
		{
			_soundItem.ToState("default");
		}

		/// <summary>
		/// Sets the ball's weapon_select child to the chosen person's item state, so all balls show
		/// that character's weapon.
		/// </summary>
		public class Ball : SelectionItem
		{
			public Ball(AbstractButton item, string weaponStateName)
				: base(item)
			{
				Item.ById("weapon_select").ToState(weaponStateName);
			}
		}
	}
}
