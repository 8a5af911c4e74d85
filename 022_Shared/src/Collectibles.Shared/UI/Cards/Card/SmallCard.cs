/*
 * Concrete SmallCardNode for plain CardViewModel data that meets IAskedCardView by passing the ace
 * game cover and ask button calls through to its View.
 */
using SYDENOR.Common.View;
using Evtero;
using Evtero.Components;
using BRITEVEX.Shared.Collectibles.ViewModel;

namespace BRITEVEX.Shared.Collectibles.UI.Card
{
	public class SmallCard : SmallCardNode<CardViewModel>, IAskedCardView
	{
		public SmallCard(Game game, UIFactory uiFactory) : base(game, uiFactory)
		{
		}
		
		public void HideAceGameCover()
		{
			View.HideAceGameCover();
		}
		
		public void ShowAceGameCover()
		{
			View.ShowAceGameCover();
		}
		
		public void UpdateAskButton()
		{
			View.UpdateAskButton();
		}
	}
}
