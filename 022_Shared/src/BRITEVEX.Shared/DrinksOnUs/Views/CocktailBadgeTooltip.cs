/*
 * Tooltip control loaded from its scene resource with no behaviour of its own;
 * InitializeComponents only calls the base version.
 */
using Evtero.Content;
using Evtero.Scene.V3;
using SYDENOR.Common.UI;

namespace BRITEVEX.Shared.DrinksOnUs.Views
{
	[SceneResource( "Popups/PaymentPage/sceneCocktailBonusTooltip.object" )]
	public class CocktailBadgeTooltip : UIControlV3
	{
		public CocktailBadgeTooltip( ContainerNode node, IHierarchicContentManager contentManager ) : base( node, contentManager ) { }

		protected override void InitializeComponents()
		{
			base.InitializeComponents();
		}
	}
}
