/*
 * Binds a tutorial view to its V3 scene resource. Unlike the other two tutorial views, it
 * overrides CloseOnceShown to return true. Everything else comes from the shared base.
 */
using ContentSystem.Scenes;
using Evtero.Content;
using Evtero.Scene.V3;
using SYDENOR.Common.UI;

namespace BRITEVEX.ShinyWand.Tutorial.View
{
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
