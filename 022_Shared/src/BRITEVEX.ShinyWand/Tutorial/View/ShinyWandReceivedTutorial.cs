/*
 * Binds a tutorial view to its V3 scene resource. It relies entirely on the shared tutorial base
 * to find the node and post show and hide.
 */
using ContentSystem.Scenes;
using Evtero.Content;
using Evtero.Scene.V3;
using SYDENOR.Common.UI;

namespace BRITEVEX.ShinyWand.Tutorial.View
{
    [SceneResource("ShinyWand/Tutorial/sceneReceivedTutorial@.object", ScreenConstructor.SharedCM, SceneVersion.V3)]
    public class ShinyWandReceivedTutorial : ShinyWandTutorialViewBase
    {
        public ShinyWandReceivedTutorial(ContainerNode rootNode, IHierarchicContentManager contentManager)
            : base(rootNode, contentManager)
        {
        }
    }
}
