/*
 * Shows the choice between the latest silver and golden draw results. SetModel picks one result of
 * each type, Enter hooks the two type buttons and hands both results to the view, and OnExit
 * unhooks the buttons.
 */
using System.Linq;
using Evtero.Scene.V3.Widgets;
using BRITEVEX.Shared.Raffles.Model;

namespace BRITEVEX.Shared.Raffles.UI.MainScreenStates
{
	public class ChooseResultTypeState : MainScreenState
	{
		private DrawResult _silverDraw;
		private DrawResult _goldenDraw;

		public override void SetModel(IRafflesModel model)
		{
			DrawResult[] results = model.GetDrawResults().OrderBy(r => r.DrawTime).ToArray();
			// Results are sorted by DrawTime, so LastOrDefault takes the newest. An uncollected
			// result wins over a newer collected one, and null means there is no silver result at
			// all.
			_silverDraw = results.LastOrDefault(r => r.RaffleType == RaffleType.Silver && !r.Collected) ?? results.LastOrDefault(r => r.RaffleType == RaffleType.Silver);
			_goldenDraw = results.LastOrDefault(r => r.RaffleType == RaffleType.Golden && !r.Collected) ?? results.LastOrDefault(r => r.RaffleType == RaffleType.Golden);
		}

		public override void Enter()
		{
			View.DrawSilverType.Clicked += SelectSilver;
			View.DrawGoldenType.Clicked += SelectGolden;
            View.SetDrawResults(_silverDraw, _goldenDraw);
			View.MainScene_DrawType();
		}

		public override void OnExit()
		{
			View.DrawSilverType.Clicked -= SelectSilver;
			View.DrawGoldenType.Clicked -= SelectGolden;
		}

		private void SelectSilver()
		{
			View.ShowDrawResult(_silverDraw);
		}

		private void SelectGolden()
		{
            View.ShowDrawResult(_goldenDraw);
		}
	}
}
