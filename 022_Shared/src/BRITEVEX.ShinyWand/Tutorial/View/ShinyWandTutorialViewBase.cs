/*
 * Shared base for the tutorial views. It looks up a control node with id "tutorial" in the loaded
 * scene and drives it with "show" and "hide" state machine events. The node is assigned before the
 * base InitializeComponents runs.
 */
using System.Threading.Tasks;
using Evtero.Content;
using Evtero.Scene.V3;
using BRITEVEX.Tutorial.Api.Handler.View;

namespace BRITEVEX.ShinyWand.Tutorial.View
{
    public abstract class ShinyWandTutorialViewBase : TutorialViewBase
    {
        public ControlNode _tutorial;

        protected ShinyWandTutorialViewBase(ContainerNode rootNode, IHierarchicContentManager contentManager)
            : base(rootNode, contentManager)
        {
        }

        public override Task Show()
        {
            // If _tutorial is null, Show and Hide return an already completed task and post no
            // event.
            return _tutorial != null ? _tutorial.PostStateMachineEventAsync("show") : Task.CompletedTask;
        }

        public override Task Hide()
        {
            return _tutorial != null ? _tutorial.PostStateMachineEventAsync("hide") : Task.CompletedTask;
        }

        protected override void InitializeComponents()
        {
            _tutorial = _sceneObject.FindById<ControlNode>("tutorial");
            base.InitializeComponents();
        }
    }
}
