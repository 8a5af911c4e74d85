/*
 * An intro screen where the player picks one of the "item_N" buttons. The pick is sent through the
 * Processor and converted to an IntroDto. Each button then shows its picks count, the chosen
 * button plays "win", and all buttons play "lose" and then "up". The chosen index and the granted
 * picks are returned to the caller.
 */
using System.Linq;
using System.Threading.Tasks;
using Evtero.Scene;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;
using NewMinigameEngine.Selections;
using BRITEVEX.Machines.MiniGames.Infra;
using Evtero.SceneV2.Widgets;

namespace BRITEVEX.Machines.MiniGames.MiniGame45.Rounds
{
	internal class IntroRound : SceneBase
	{
		private AbstractButton[] _items;

		protected override string ScenePath
		{
			get { return "bonus/intro/scene.object"; }
		}

		protected override void OnInitialize()
		{
			base.OnInitialize();
			_items = Scene.Select<AbstractButton>("item_{0}", 4).ToArray();
		}

		public async Task<Result> WaitForResult(Processor processor)
		{
			var selection = new Selection(_items);
			var result = await selection.SelectionResult();
			// The selection is unsubscribed once it has produced a result, before the pick is
			// processed.
			selection.Unsubscribe();

			var dto = await processor.Process<IntroDto>(result, new IntroConverter());

			await ShowResult(dto.Icons, result.SelectedIndex);

			return new Result
			{
				Picks = dto.Picks,
				Selection = result.SelectedIndex,
			};
		}

		internal async Task ShowResult(int[] values, int selectedIndex)
		{
			// values is read by button position, so it needs at least one entry per button; for
			// example, values[1] labels item_1.
			for (var i = 0; i < _items.Length; i++)
			{
				_items[i].ById("picks_count").ChangeText(values[i]);
			}

			// The two steps are awaited in order, so the other buttons react only after the chosen
			// one has finished its win state.
			await _items[selectedIndex].ToStateAsync("win");
			await _items.ToStateAsync("lose", "up");
		}

		public struct Result
		{
			public int Selection;
			public int Picks;
		}
	}
}
