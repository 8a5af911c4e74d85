/*
 * Binds the collectibles album's scroll-bar background container to its scene file and leaves all
 * container behaviour to BaseSliderContainer.
 */
using SYDENOR.Common.UI;
using BRITEVEX.CommonViews.Scroll;
using Evtero.Content;
using Evtero.Scene.V3;

namespace BRITEVEX.Shared.Collectibles.UI.Album
{
    [SceneResource(SceneFileName = "SlotoCards/Album/sceneScrollBarBg.object")]
    public class CollectiblesSliderContainer : BaseSliderContainer
    {
        public CollectiblesSliderContainer(ContainerNode rootNode, IHierarchicContentManager contentManager) : base(rootNode, contentManager)
        {
        }
    }
}
