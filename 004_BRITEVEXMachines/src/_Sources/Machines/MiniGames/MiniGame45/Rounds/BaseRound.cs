/*
 * Runs a pick-based bonus round scene; Init must supply the panel and starting pick count before
 * WaitForResult is awaited. Each loop pass waits for a player selection, spends one pick, and asks
 * the processor for a RoundDto. It then plays the subclass hero action and either shows a win
 * value and total or adds extra picks. The loop ends when picks reach zero, and the last result
 * reveals every item. Restore replays earlier selections' text and states onto the same buttons.
 */
using System.Threading.Tasks;

using BRITEVEX.Machines.MiniGames.Infra;


namespace BRITEVEX.Machines.MiniGames.MiniGame45.Rounds
{

	using System.Linq;
	using System.Threading.Tasks;

	using Evtero;
	using Evtero.Ext;
	using Evtero.Scene;

	using NewMinigameEngine.Core;
	using NewMinigameEngine.Helpers;
	using NewMinigameEngine.Selections;

	using BRITEVEX.Machines.MiniGames.Infra;
	using Result = BRITEVEX.Machines.MiniGames.MiniGame45.Result;


	internal abstract class BaseRound : SceneBase
	{

		private Panel _panel;

		private long _picks;

		protected Evtero.SceneV2.Widgets.AbstractButton[] _items;
		private SceneObject _bgSound;
		private SceneObject _itemSound;


		internal void Init(Panel panel, int picks)
		{
			_picks = picks;
			_panel = panel;
		}

		protected override void OnInitialize()
		{
			base.OnInitialize();

			// Restore and Selection both index into this array, so its order must stay stable.
			_items = PatternNodeSelector.Select<Evtero.SceneV2.Widgets.AbstractButton>(Scene, "item_{0}", 15).ToArray();
			_bgSound = Scene.ById<SceneObject>("bg_music");
			_itemSound = Scene.ById<SceneObject>("item_sounds");
		}

		public virtual async Task WaitForResult(Processor processor)
		{
			this._bgSound.ToState("play");

			var selection = new Selection(this._items);

			var converter = new RoundConverter();

			SelectionResult selected;
			RoundDto result;

			do
			{
				selected = await selection.SelectionResult();

				// The pick is spent before processing, so a round started with one pick ends after
				// one selection unless ProcessPicks adds more.
				this._panel.UpdatePicks(--this._picks);

				result = await processor.Process(selected, converter);

				await this.ShowHeroAction(selected.SelectedIndex);

				// Play click sound like as UI.
				this._itemSound.ToState("default");
				this._itemSound.ToState("win");


				// Every non-win result counts as extra picks; for example, with 0 picks left and a
				// value of 3, ProcessPicks sets picks to 3 and the loop continues.
				if (result.RoundResult.WinType == Result.WinTypeEnum.Win)
				{
					await this.ProcessWinPoints(result, selected.SelectedObject);
				}
				else
				{
					await this.ProcessPicks(result, selected.SelectedObject);
				}

			} while (this._picks > 0);

			// result holds the last processed RoundDto, and its AllResults drives the final
			// reveal.
			await this.ShowFinishAnimation(result);
		}

		public virtual async Task Restore(RestoreDto dto)
		{
			var buttons = dto.RestoredResults.Select(p => p.Selection).Select(i => this._items[i]).ToList();

			buttons.ChangeText(
				dto.RestoredResults.Select(p => p.Value));

			await buttons.ToStateAsync(
				dto.RestoredResults.Select(p => p.WinType == Result.WinTypeEnum.Win ? "win" : "win_picks"));
		}


		protected abstract Task ShowHeroAction(int selectedIndex);

		protected virtual async Task ShowFinishAnimation(RoundDto dto)
		{
			this._items.ChangeText(dto.AllResults.Select(p => p.Value));

			// Each item gets a dimmed state matched by position with AllResults.
			await this._items.ToStateAsync(dto.AllResults.Select(p => p.WinType == Result.WinTypeEnum.Win ? "win_dim" : "picks_dim"), "up");

			await this.Scene.WaitAsync(2000f);

			this._bgSound.ToState("default");
		}

		protected virtual async Task ProcessWinPoints(RoundDto dto, SceneObject selectedObject)
		{
			selectedObject.ChangeText(dto.RoundResult.Value);
			await selectedObject.ToStateAsync("win");

			this._panel.UpdateTotalWin(dto.TotalWin);
		}

		protected virtual async Task ProcessPicks(RoundDto dto, SceneObject selectedObject)
		{
			selectedObject.ChangeText(dto.RoundResult.Value);
			await selectedObject.ToStateAsync("win_picks");

			// Value is added as a pick count here, whereas ProcessWinPoints only displays it.
			this._picks += dto.RoundResult.Value;
			this._panel.UpdatePicks(this._picks);
		}
	}
}
