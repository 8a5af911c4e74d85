/*
 * Runs a bonus round where the player picks one of five boxes per turn, and a line of four
 * musicians advances onto the stage with each winning pick. WaitForResult repeats this cycle until
 * the processor's result reports game over: get a selection, process it, then show values and
 * instruments and animate. After that it returns the last result's win type. OnRestore replays
 * saved rounds: it moves earlier musicians back without animation and animates only the last
 * round. The musician switcher's current index is shared by the board state, instrument assignment
 * and animations, so the order of NextMusician calls matters.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Evtero;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using NewMinigameEngine.Helpers;
using NewMinigameEngine.Selections;
using BRITEVEX.Machines.MiniGames.Infra;

namespace BRITEVEX.Machines.MiniGames.MiniGame33.Rounds
{
	public class BandRound : BaseRound
	{
		#region Fields

		private ItemSwitcher<MusicianItem> _musicians;

		private BoxItem[] _boxes;

		private SceneObject _boards;

		private SceneObject _timerDim;

		private SceneObject _soTotalWin;

		private SceneObject _soundWin;

		private SceneObject _soundLose;

		private SceneObject _soundClick;

		private SceneObject _soundApplause;

		private bool _gameOver;

		private BandType _roundType;

		#endregion

		#region Properties

		/// <summary>
		/// The enum is cast to byte for the folder name, so a band type whose value is 2 gives
		/// "bonus/round2/scene.object".
		/// </summary>
		protected override string ScenePath => $"bonus/round{(byte) _roundType}/scene.object";

		#endregion

		#region Logic

		protected override void OnInitialize()
		{
			// Musicians musician_0 to musician_3 are each paired, by position, with the sound
			// object of the same index.
			_musicians =
				new ItemSwitcher<MusicianItem>(Scene.Select<SceneObject>("musician_{0}", Enumerable.Range(0, 4)).Select((x, i) => new {x, i})
					.Select(t => new MusicianItem(t.x, Scene.ById<SceneObject>($"sound_{t.i}"))).ToArray());
			// Boxes item_0 to item_4 are each wrapped together with all their "instruments"
			// children.
			_boxes = Scene.Select<Button>("item_{0}", Enumerable.Range(0, 5))
				.Select(b => new BoxItem(b, b.AllById<SceneObject>("instruments").ToArray())).ToArray();
			_soTotalWin = Scene.ById<SceneObject>("total_win");
			_soundLose = Scene.ById<SceneObject>("sound_lose");
			_soundWin = Scene.ById<SceneObject>("sound_win");
			_soundClick = Scene.ById<SceneObject>("sound_click");
			_soundApplause = Scene.ById<SceneObject>("sound_applause");
			_boards = Scene.ById<SceneObject>("board");
			_timerDim = Scene.ById<SceneObject>("post_dim_timer");
		}

		public override async Task OnRestore(RoundDto[] bandDto, int multiplier)
		{
			_soTotalWin.ChangeText(0);
			if (bandDto.Any())
			{
				_soTotalWin.ChangeText((bandDto.Last().TotalWin - bandDto.Last().LevelAmount) / multiplier);
				// The board state comes from the number of saved rounds, so three rounds give
				// board_2.
				_boards.ToState($"board_{bandDto.Count() - 1}");
				PlaySound(_soundApplause);

				foreach (var button in _boxes)
				{
					// Boxes are made untouchable so the replay cannot take player input.
					button.Item.IsTouchable = false;
				}

				for (var m = 0; m < bandDto.Count(); m++)
				{
					// Every round except the last only steps the musician switcher forward, so the
					// current musician matches the saved progress.
					if (m != bandDto.Count() - 1)
					{
						_musicians.CurrentItem.MoveBack();
						_musicians.MoveNext();
						continue;
					}

					_musicians.CurrentItem.GetOnStage();
					// These are the indexes of every icon except the selected one, to be dimmed.
					// With five icons and a selected index of 2, they are 0, 1, 3 and 4.
					var selectedIconIndexes =
						bandDto[m].Icons.Select((s, i) => new {index = i, value = s}).
							Where(t => t.index != bandDto[m].SelectedIndex).Select(t => t.index);
					PlaySound(_soundClick);
					PlaySound(_soundWin);
					SetText(bandDto[m].Icons.Select(v => v/multiplier).ToArray());
					SetInstruments();
					await PlayMusicianAnimation(bandDto[m].SelectedIndex);
					_soTotalWin.ChangeText(bandDto[m].TotalWin/multiplier);
					await DimBoxes(selectedIconIndexes);
					await WaitAfterDim();
					NextMusician();
					ResetBoxes();
				}
			}
		}

		public override void Start()
		{
			_soTotalWin.ChangeText(0);
			_boards.ToState($"board_{_musicians.CurrentIndex}");
			_musicians.CurrentItem.GetOnStage();
			PlaySound(_soundApplause);
		}

		public override void SetBandType(BandType roundType)
		{
			_roundType = roundType;
		}

		private async Task WaitAfterDim()
		{
			_timerDim.ToState("default");
			await _timerDim.ToStateAsync("timer");
		}

		public override async Task<object> WaitForResult(Processor processor, int multiplier)
		{
			var converter = new RoundConverter();
			RoundDto itemDto = null;
			while (!_gameOver)
			{
				var selection =
					new Selection(_boxes.Select(b => b.Item));
				var result = await selection.SelectionResult();
				selection.Unsubscribe();
				PlaySound(_soundClick);
				itemDto = await processor.Process<RoundDto>(result, converter);
				var selectedIconIndexes =
					itemDto.Icons.Select((s, i) => new {index = i, value = s}).
						Where(t => t.index != itemDto.SelectedIndex).Select(t => t.index);
				SetText(itemDto.Icons.Select(v => v/multiplier).ToArray());
				SetInstruments();
				// The flag is read only when the loop condition is checked again, so the current
				// turn's animations still finish first.
				_gameOver = itemDto.IsGameOver;
				if (itemDto.IsWin)
				{
					PlaySound(_soundWin);
					// On this level all musicians play, and the round neither advances a musician
					// nor resets the boxes.
					if (itemDto.BonusLevel == LevelType.FourthOnStage)
					{
						await AllMusiciansPlay(itemDto.SelectedIndex);
						_soTotalWin.ChangeText(itemDto.TotalWin/multiplier);
						await DimBoxes(selectedIconIndexes);
						await WaitAfterDim();
					}
					else
					{
						await PlayMusicianAnimation(itemDto.SelectedIndex);
						_soTotalWin.ChangeText(itemDto.TotalWin / multiplier);
						await DimBoxes(selectedIconIndexes);
						await WaitAfterDim();
						NextMusician();
						ResetBoxes();
					}
				}
				else
				{
					PlaySound(_soundLose);
					await _boxes[itemDto.SelectedIndex].Lose();
					await DimBoxes(selectedIconIndexes);
					await WaitAfterDim();
				}
			}
			// All boxes return to the "up" state once the loop ends.
			_boxes.Select(b => b.Item).ToState("up");
			return itemDto.WinType;
		}

		private async Task PlayMusicianAnimation(int index)
		{
			// A PreviousIndex of -1 means no musician has played before, so there is no music to
			// switch off.
			if (_musicians.PreviousIndex > -1)
			{
				_musicians.PreviousItem.SwitchMusicOff();
			}
			_musicians.CurrentItem.StartPlay();
			_musicians.CurrentItem.SwitchMusicOn();
			await _boxes[index].Win();
		}

		private void NextMusician()
		{
			_musicians.CurrentItem.MoveBack();
			_musicians.MoveNext();
			_boards.ToState($"board_{_musicians.CurrentIndex}");
			_musicians.CurrentItem.GetOnStage();
			PlaySound(_soundApplause);
		}

		private void PlaySound(SceneObject soundObject)
		{
			// Going to "off" before "play" restarts the sound even when the object is already in
			// its play state.
			soundObject.ToState("off");
			soundObject.ToState("play");
		}

		private async Task AllMusiciansPlay(int index)
		{
			if (_musicians.PreviousItem != null)
			{
				_musicians.PreviousItem.SwitchMusicOff();
			}
			_musicians.CurrentItem.StartPlay();
			_musicians.CurrentItem.SwitchMusicOn();
			await _boxes[index].Win();
			// Once the winning box animation finishes, every unselected musician also starts
			// playing.
			foreach (var musician in _musicians.GetUnselectedItems())
			{
				musician.StartPlay();
			}
		}

		private void SetInstruments()
		{
			var random = new Random();
			var unselectedIndexes = _musicians.GetUnselectedIndexes().ToArray();
			for (var i = 0; i < _boxes.Count(); i++)
			{
				// The winning box shows the current musician's instrument, and every other box
				// gets a randomly chosen unselected musician's instrument.
				_boxes[i].SetInstrument(_boxes[i].IsWin ? _musicians.CurrentIndex : unselectedIndexes[random.Next(0, unselectedIndexes.Count())]);
			}
		}

		private void SetText(int[] values)
		{
			// Values map to boxes by position, so values[i] labels _boxes[i].
			for (var i = 0; i < values.Count(); i++)
			{
				_boxes[i].SetValue(values[i]);
			}
		}

		private Task DimBoxes(System.Collections.Generic.IEnumerable<int> indexes)
		{
			// All dim animations start together, and the returned task finishes when the last one
			// does.
			var tasks = indexes.Select(boxIndex => _boxes[boxIndex].Dim()).ToList();
			return Task.WhenAll(tasks);
		}

		private void ResetBoxes()
		{
			foreach (var boxItem in _boxes)
			{
				boxItem.ResetBox();
			}
		}

		#endregion
	}

}
