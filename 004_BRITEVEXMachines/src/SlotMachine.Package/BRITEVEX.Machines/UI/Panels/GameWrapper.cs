using Evtero.Content;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;

namespace BRITEVEX.Machines.UI.Panels
{
    /// <summary>
    /// Binds the control to its scene resource through the attribute; it adds no behaviour beyond
    /// the base constructor.
    /// </summary>
    [SceneResource("GameWrapper/sceneGameWrapper@.object")]
    public class GameWrapper : UIControlV3
    {
        public GameWrapper(
            ContainerNode rootNode, 
            IHierarchicContentManager contentManager) 
            : base(rootNode, contentManager)
        {
        }
    }
}
