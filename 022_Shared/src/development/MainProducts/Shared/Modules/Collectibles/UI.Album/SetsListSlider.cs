/*
 * Binds the collectibles album's scroll-bar slider to its scene file; all slider behaviour comes
 * from BaseSlider.
 */
using SYDENOR.Common.UI;
using BRITEVEX.CommonViews.Scroll;
using Evtero.Content;
using Evtero.Scene.V3;

namespace BRITEVEX.Shared.Collectibles.UI.Album
{
    [SceneResource(SceneFileName = "SlotoCards/Album/sceneScrollBarSlider.object")]
    public class CollectiblesSlider : BaseSlider
    {
        public CollectiblesSlider(ContainerNode rootNode, IHierarchicContentManager contentManager) : base(rootNode, contentManager)
        {
        }
    }
}
