using ContentSystem.Scenes;
using Evtero.Content;
using Evtero.Scene.V3;
using SYDENOR.Common.UI;

namespace BRITEVEX.ShinyWand.Tutorial.View
{
    // Tutorial step: hold a card to apply the wand (step 2): shown over the apply screen.
    [SceneResource("ShinyWand/Tutorial/sceneHoldToApplyTutorial@.object", ScreenConstructor.SharedCM, SceneVersion.V3)]
    public class ShinyWandHoldToApplyTutorial : ShinyWandTutorialViewBase
    {
        public ShinyWandHoldToApplyTutorial(ContainerNode rootNode, IHierarchicContentManager contentManager)
            : base(rootNode, contentManager)
        {
        }
    }
}
