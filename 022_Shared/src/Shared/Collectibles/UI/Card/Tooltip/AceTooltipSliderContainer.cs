/*
 * Binds the ace tooltip's scroll-bar background scene resource to the shared base slider
 * container, adding no logic beyond passing the node and content manager through.
 */
using SYDENOR.Common.UI;
using Evtero.Content;
using Evtero.Scene.V3;
using BRITEVEX.CommonViews.Scroll;

namespace BRITEVEX.Shared.Collectibles.UI.Card.Tooltip
{
	[SceneResource("Collectibles/Tooltips/sceneScrollBarBg.object", ScreenConstructor.SharedCM)]
	public class AceTooltipSliderContainer : BaseSliderContainer
	{
		public AceTooltipSliderContainer(ContainerNode node, IHierarchicContentManager contentManager)
			: base(node, contentManager)
		{
		}
	}
}
