/*
 * Selection-slot card that hides the card panel on every SetData and can report, by model Id,
 * which card it currently shows.
 */
using Evtero;

using SYDENOR.Common.UI;
using SYDENOR.Common.View;

using BRITEVEX.Shared.Collectibles.ViewModel;

namespace BRITEVEX.Shared.Collectibles.UI.Duplicates
{
	public class MiniCard : CheckBoxCard
	{
		public MiniCard(Game game, UIFactory uiFactory) 
			:base(game, uiFactory)
		{
		}

		public override void SetData(CardCheckViewModel view, int tag)
		{
			base.SetData(view, tag);
			View.HideCardPanel();
		}

		public bool IsOwnedCard(int id)
		{
			return View.CardViewModel.Model.Id == id;
		}
	}
}
