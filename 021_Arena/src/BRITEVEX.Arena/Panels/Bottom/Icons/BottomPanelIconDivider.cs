/*
 * A bottom-bar divider loaded from a V3 scene resource that switches between a big and a small
 * separator look by posting a state-machine event to its separator node, and hands the inner
 * sprite's layout element to whatever lays it out. InitializeComponents has to run before
 * SetDividerSize or LayoutElementInterface, because both use the nodes it looks up.
 */
using ContentSystem.Scenes;
using Evtero;
using Evtero.Content;
using Evtero.Ext;
using Evtero.Layouts;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Layout;
using SYDENOR.Common.UI;

namespace BRITEVEX.Arena.Panels.Bottom.Icons
{
    [SceneResource("BottomBar/sceneSeparator.object", ScreenConstructor.SynchronousLoading, SceneVersion.V3)]
    public class BottomPanelIconDivider : UIControlV3, ILayoutElementHolder
    {
        private const int BigSeparatorElementCount = 2;

        public ControlNode _separatorObject;
        public SpriteLayoutElementNode _separator;

        public BottomPanelIconDivider(ContainerNode rootNode, IHierarchicContentManager contentManager)
            : base(rootNode, contentManager)
        {
        }

        public void SetDividerSize(int elementCount)
        {
            // Only a count of exactly two selects the big separator; zero, one, three or more all
            // fall to the small one.
            if (elementCount == BigSeparatorElementCount)
                SeparatorObject_SeparatorBig();
            else
                SeparatorObject_SeparatorSmall();
        }

        public ILayoutElement LayoutElementInterface => _separator.LayoutElementInterface;

        public void SeparatorObject_SeparatorSmall()
        {
            _separatorObject.PostStateMachineEvent("SeparatorSmall");
        }

        public void SeparatorObject_SeparatorBig()
        {
            _separatorObject.PostStateMachineEvent("SeparatorBig");
        }

        protected override void InitializeComponents()
        {
            _separatorObject = _sceneObject.FindById<ControlNode>("SeparatorObject");
            _separator       = _separatorObject.FindById<SpriteLayoutElementNode>("Separator");
            base.InitializeComponents();
        }
    }
}
