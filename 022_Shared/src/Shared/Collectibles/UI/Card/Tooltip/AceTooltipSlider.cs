/*
 * Binds the ace tooltip's scroll-bar slider scene resource to the shared base slider, adding no
 * logic beyond passing the node and content manager through.
 */
using SYDENOR.Common.UI;
using Evtero.Content;
using Evtero.Scene.V3;
using BRITEVEX.CommonViews.Scroll;

namespace BRITEVEX.Shared.Collectibles.UI.Card.Tooltip
{
	[SceneResource("Collectibles/Tooltips/sceneScrollBarSlider.object", ScreenConstructor.SharedCM)]
	public class AceTooltipSlider : BaseSlider
	{
		public AceTooltipSlider(ContainerNode node, IHierarchicContentManager contentManager)
			: base(node, contentManager)
		{
		}
	}
}
