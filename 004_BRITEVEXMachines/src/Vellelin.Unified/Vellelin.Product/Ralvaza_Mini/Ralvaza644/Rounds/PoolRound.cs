/*
 * Runs a pick-and-reveal bonus round with 20 selectable items and 4 winner meters. Init must run
 * first, because it stores the win amounts that the meter texts and the golden-leaf doubling use.
 * WaitForResult loops: it takes a player choice, sends it to the processor, and plays the
 * animation for the returned win type until the result reports the round finished, then Finish
 * reveals every icon. OnRestore rebuilds the same display from a saved state. All paths share
 * _selectionCount, _winAmounts and _goldenLeafSelected.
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

namespace BRITEVEX.Machines.MiniGames.MiniGame284.Rounds
{
	class PoolRound : SceneBase
	{
		private const float WinnerDelay = 1300;
		private const float FinishDelay = 6000;
		private const int ParticleMoveDuration = 500;
		private const int PlantMoveDuration = 1500;

		private SelectionItem[] _items;
		private SceneObject[] _winners;
		private SceneObject[] _lilies;
		private SceneObject[] _multipliers;
		private SceneObject _tooltip;
		private SceneObject _particle;
		private SceneObject _leaf;
		private SceneObject _winSound;
		private SceneObject _bigWinSound;
		private SceneObject _bgSound;

		private int[] _selectionCount;
		private int[] _winAmounts;
		/// <summary>
		/// Per-meter hit count at which a meter is complete: 2 hits for meter 0, 3 for meters 1 and
		/// 2, and 4 for meter 3.
		/// </summary>
		private int[] _preWinCount = { 2, 3, 3, 4 };
		private bool _goldenLeafSelected;

		protected override string ScenePath
		{
			get { return "bonus/round/scene.object"; }
		}

		protected override void OnInitialize()
		{
			_selectionCount = new int[4];

			_items = Scene.Select<AbstractButton>("item_{0}", 20).Select(b => new SelectionItem(b)).ToArray();
			_winners = Scene.Select("winner_{0}", 4).ToArray();
			_lilies = Scene.Select("lily_{0}", 4).ToArray();
			_multipliers = Scene.Select("x2_{0}", 4).ToArray();
			_tooltip = Scene.ById("all_prizes");
			_particle = Scene.ById("party");
			_leaf = Scene.ById("golden");

			_winSound = Scene.ById("item_win");
			_bigWinSound = Scene.ById("lilies");
			_bgSound = Scene.ById("bg_music");
		}

		/// <summary>
		/// Keeps a reference to dto.WinAmounts, so the doubling in ProcessGoldenLeaf also changes
		/// that array.
		/// </summary>
		public void Init(InitDto dto)
		{
			_winAmounts = dto.WinAmounts;

			for (int i = 0; i < 4; i++)
			{
				SetWinnerText(i, _winAmounts[i]);
				StopWinner(i);
			}
		}

		public void BgMusicOn()
		{
			_bgSound.ToState("play");
		}

		public void BgMusicOff()
		{
			_bgSound.ToState("default");
		}

		public async Task WaitForResult(Processor processor)
		{
			var selection = new Selection(_items.Select(b => b.Item));
			var converter = new ItemConverter();

			ItemDto dto;
			bool finished;

			do
			{
				var choice = await selection.SelectionResult();

				dto = await processor.Process(choice, converter);

				var selectedItem = _items.FirstOrDefault(f => f.Item == choice.SelectedObject);

				// Holds true while the processor reports the round as not over, which keeps the
				// do-while loop asking for picks.
				finished = !dto.Finished;

				switch (dto.WinType)
				{
					case ItemDto.LeafType.Creature:
						await ProcessWinPoints(dto, selectedItem);
						break;

					case ItemDto.LeafType.Flower:
						await ProcessFlower(dto, selectedItem);
						break;

					case ItemDto.LeafType.GoldenLeaf:
						await ProcessGoldenLeaf(selectedItem);
						break;
				}
			} while (finished);

			await Finish(dto);
		}

		private async Task ProcessWinPoints(DtoBase dto, SelectionItem selectedItem)
		{
			// LevelAmount is a 1-based meter number. For example, LevelAmount 3 targets meter
			// index 2, and ShowWin also uses it to pick the item's "win_3" state.
			var winner = dto.LevelAmount - 1;

			PlayWinSound();

			await ShowWin(selectedItem, dto.LevelAmount);
			await Scene.WaitAsync(10);

			_particle.ToState("anim");

			await _particle.MoveAsync(_winners[winner], ParticleMoveDuration, selectedItem.Item);

			_particle.ToState("default");

			IncreaseWinner(winner);

			await Scene.WaitAsync(WinnerDelay);
		}

		/// <summary>
		/// A flower adds one hit to all four meters. The counts rise only after every lily has
		/// finished animating and moving.
		/// </summary>
		private async Task ProcessFlower(DtoBase dto, SelectionItem selectedItem)
		{
			PlayBigWinSound();

			await ShowWin(selectedItem, dto.LevelAmount);

			var tasks = new List<Task>();
			for (int i = 0; i < 4; i++)
			{
				tasks.Add(_lilies[i].ToStateAsync("anim"));
				tasks.Add(_lilies[i].MoveAsync(_winners[i], PlantMoveDuration, selectedItem.Item));
			}

			await Task.WhenAll(tasks);

			for (var i = 0; i < 4; i++)
				IncreaseWinner(i);

			await Scene.WaitAsync(WinnerDelay);
		}

		/// <summary>
		/// Sets the flag first so Finish does not move the leaf again. Then it sends an x2 badge to
		/// each meter and doubles each meter's amount, so 1,500 becomes 3,000.
		/// </summary>
		private async Task ProcessGoldenLeaf(SelectionItem selectedItem)
		{
			_goldenLeafSelected = true;

			await MoveGoldenLeaf(selectedItem.Item);

			PlayBigWinSound();

			selectedItem.ChangeState("win");
			_tooltip.ToState("anim");

			await _leaf.ToStateAsync("show");

			var tasks = new List<Task>();
			for (int i = 0; i < 4; i++)
			{
				tasks.Add(_multipliers[i].ToStateAsync("anim"));
				tasks.Add(_multipliers[i].MoveAsync(_winners[i], PlantMoveDuration, selectedItem.Item));
			}

			await Task.WhenAll(tasks);

			for (int i = 0; i < 4; i++)
			{
				_winAmounts[i] *= 2;
				SetWinnerText(i, _winAmounts[i]);

				_winners[i].ById("txt").ToState("default");
			}
		}

		private async Task Finish(ItemDto dto)
		{
			// If the golden leaf was never picked, Finish finds its position in dto.Icons, moves
			// the leaf there and shows it dimmed.
			if (!_goldenLeafSelected)
			{
				var index = Array.FindIndex(dto.Icons, p => ItemConverter.GetItemType(p) == ItemDto.LeafType.GoldenLeaf);

				await MoveGoldenLeaf(_items[index].Item);
				_leaf.ToState("dim");
			}

			for (int i = 0; i < _items.Length; i++)
			{
				// dto.Icons is indexed like _items, so each item shows its own icon through its
				// "win_{icon}" state.
				_items[i].Item.ById("dim_mc").ToState(string.Format("win_{0}", dto.Icons[i]));
				_items[i].Item.ToState("dim", "up");
			}

			await Scene.WaitAsync(FinishDelay);
		}

		public async Task OnRestore(RestoreDto dto)
		{
			BgMusicOn();

			if (dto.Items.Any(p => p.WinType == ItemDto.LeafType.Creature))
				PlayWinSound();

			if (dto.Items.Any(p => p.WinType != ItemDto.LeafType.Creature))
				PlayBigWinSound();

			if (dto.Items.Any(p => p.WinType == ItemDto.LeafType.GoldenLeaf))
			{
				_goldenLeafSelected = true;

				var item = dto.Items.First(p => p.WinType == ItemDto.LeafType.GoldenLeaf);
				await MoveGoldenLeaf(_items[item.Id].Item);
				_leaf.ToState("show");
			}

			// ShowWin is not awaited here, so all restored item animations start together.
			foreach (var item in dto.Items)
				ShowWin(_items[item.Id], item.Value);

			// Counts are copied in list order, while UpdateWinner below addresses meters by each
			// winner's Id.
			_selectionCount = dto.Winners.Select(p => p.Count).ToArray();

			foreach (var item in dto.Winners.Where(winner => winner.Count > 0))
				UpdateWinner(item.Id);

			await Scene.WaitAsync(WinnerDelay);
		}

		private void IncreaseWinner(long index)
		{
			_selectionCount[index]++;
			UpdateWinnerWithReset(index);
		}

		/// <summary>
		/// When the meter just raised reaches its complete count, every meter at its complete count
		/// is stopped and then redrawn. For example, the second hit on meter 0 (2 == 2) triggers
		/// this pass, and meter 3 is also reset if it already holds 4.
		/// </summary>
		private void UpdateWinnerWithReset(long winnerIndex)
		{
			UpdateWinner(winnerIndex);

			if (_preWinCount[winnerIndex] != _selectionCount[winnerIndex])
				return;

			for (var i = 0; i < 4; i++)
			{
				if (_selectionCount[i] != _preWinCount[i])
					continue;

				StopWinner(i);
				UpdateWinner(i);
			}
		}

		private void UpdateWinner(long winnerIndex)
		{
			// The meter's "win_N" state shows its current hit count N.
			_winners[winnerIndex].ToState(string.Format("win_{0}", _selectionCount[winnerIndex]));
			_winners[winnerIndex].ById("item").ToState("default");
			_winners[winnerIndex].ById("txt").ToState("default");
		}

		private void StopWinner(long winnerIndex)
		{
			_winners[winnerIndex].ToState("default");
			_winners[winnerIndex].ById("item").ToState("stop");
			_winners[winnerIndex].ById("txt").ToState("stop");
		}

		private void SetWinnerText(long winnerIndex, int amount)
		{
			TextHelpers.ChangeText(_winners[winnerIndex], amount.ToCommaSeparatedString());
		}

		private async Task ShowWin(SelectionItem selectedItem, long index)
		{
			selectedItem.ChangeState("win");
			await selectedItem.Item.ById<SceneObject>("win_mc").ToStateAsync(string.Format("win_{0}", index));
		}

		private void PlayWinSound()
		{
			// Going back to "default" before "play" makes the sound restart even if it is already
			// playing.
			_winSound.ToState("default");
			_winSound.ToState("play");
		}

		private void PlayBigWinSound()
		{
			_bigWinSound.ToState("default");
			_bigWinSound.ToState("play");
		}

		private async Task MoveGoldenLeaf(SceneObject item)
		{
			// The 10-unit duration makes the leaf jump to the item almost at once.
			await _leaf.MoveAsync(item, 10, null);
		}
	}
}
