/*
 * Binds a tutorial view to its V3 scene resource. Finding the tutorial node and showing and hiding
 * it all come unchanged from the shared tutorial base class.
 */
using ContentSystem.Scenes;
using Evtero.Content;
using Evtero.Scene.V3;
using SYDENOR.Common.UI;

namespace BRITEVEX.ShinyWand.Tutorial.View
{
    [SceneResource("ShinyWand/Tutorial/sceneHoldToApplyTutorial@.object", ScreenConstructor.SharedCM, SceneVersion.V3)]
    public class ShinyWandHoldToApplyTutorial : ShinyWandTutorialViewBase
    {
        public ShinyWandHoldToApplyTutorial(ContainerNode rootNode, IHierarchicContentManager contentManager)
            : base(rootNode, contentManager)
        {
        }
    }
}
