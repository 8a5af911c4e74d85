using ContentSystem.Scenes;
using Evtero.Content;
using Evtero.Scene.V3;
using SYDENOR.Common.UI;

namespace BRITEVEX.ShinyWand.Tutorial.View
{
    // Tutorial step: the wand just applied (step 3): shown once the card turned shiny, closed by the first touch.
    [SceneResource("ShinyWand/Tutorial/sceneJustAppliedTutorial@.object", ScreenConstructor.SharedCM, SceneVersion.V3)]
    public class ShinyWandJustAppliedTutorial : ShinyWandTutorialViewBase
    {
        public ShinyWandJustAppliedTutorial(ContainerNode rootNode, IHierarchicContentManager contentManager)
            : base(rootNode, contentManager)
        {
        }

        public override bool CloseOnceShown => true;
    }
}
