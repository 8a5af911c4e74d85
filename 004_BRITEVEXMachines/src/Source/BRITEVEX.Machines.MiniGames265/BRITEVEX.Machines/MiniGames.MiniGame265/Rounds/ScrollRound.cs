/*
 * Drives a round of five scroll items. The scroll drops down, one selection is taken and sent
 * through the processor, and the resulting dto sets every item's score and state before the scroll
 * is closed or hidden.
 */
using System.Linq;
using System.Threading.Tasks;
using static BRITEVEX.Machines.MiniGames.MiniGame265.LanternsConverter;
using Evtero;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using NewMinigameEngine.Helpers;
using NewMinigameEngine.Selections;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Machines.MiniGames.MiniGame265.Rounds.Scatter;

namespace BRITEVEX.Machines.MiniGames.MiniGame265.Rounds
{
	internal class ScrollRound
	{
#region Fields

		private readonly SceneObject _scroll;
		private readonly SceneObject[] _itemsText;
		private readonly AbstractButton[] _items;
#endregion
#region .ctor

		public ScrollRound(SceneObject scroll)
		{
			_scroll = scroll;
			// Finds item_0 to item_4, and the next line takes each one's score text in the same
			// order.
			_items = PatternNodeSelector.Select<AbstractButton>(_scroll, "item_{0}", 5).ToArray();
			_itemsText = _items.Select(x => x.ById("score_txt")).ToArray();
		}
#endregion

		public async Task ScrollsDropDown()
		{
			await _scroll.ToStateAsync("drop_down");
		}

		public async Task<PandaRoundDto> WaitForResult(Processor processor)
		{
			var selection = new Selection(_items);
			var result = await selection.SelectionResult();
			// Unsubscribing after the first result lets the player make only one choice.
			selection.Unsubscribe();
			var converter = new PandaRoundConvertor();
			var dto = await processor.Process(result, converter);
			return dto;
		}

		public async Task PlayResultAnimation(PandaRoundDto dto)
		{
			_itemsText.ChangeText(dto.Icons);
			// The chosen item's win or lose animation is awaited before the other items change
			// state.
			await _items[dto.UserSelection].ToStateAsync(dto.IsWin ? "win" : "lose");
			// Each item gets a dimmed state from its icon value: a positive value gives win_dim,
			// zero or less gives lose_dim.
			_items.ToState(dto.Icons.Select(x => FastString.Make(x > 0 ? "win_dim" : "lose_dim")), "up");
		}

		public void ScrollsClose()
		{
			_scroll.ToState("close");
		}

		public void Hide()
		{
			_scroll.ToState("hide");
		}
	}
}
