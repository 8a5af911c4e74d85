/*
 * Small card view whose click toggles the bound card's IsSelected flag, and whose SetData hides
 * the ace-game cover after the base binding.
 */
using Evtero;
using Evtero.Content;

using SYDENOR.Common.UI;
using SYDENOR.Common.View;

using BRITEVEX.Shared.Collectibles.UI.Card;
using BRITEVEX.Shared.Collectibles.ViewModel;

namespace BRITEVEX.Shared.Collectibles.UI.Duplicates
{
	public class CheckBoxCard : SmallCardNode<CardCheckViewModel>
	{
		public CheckBoxCard(Game game, UIFactory uiFactory)
			:base(game, uiFactory)
		{
		}

		public override void SetData(CardCheckViewModel view, int tag)
		{
			base.SetData(view, tag);

			View.HideAceGameCover();   
		}

		/// <summary>
		/// Toggles the flag before calling the base, so anything the base click triggers reads the
		/// new selection state.
		/// </summary>
		protected override void OnCardClicked()
		{
			View.CardViewModel.IsSelected = !View.CardViewModel.IsSelected;
			base.OnCardClicked();
		}
	}
}
