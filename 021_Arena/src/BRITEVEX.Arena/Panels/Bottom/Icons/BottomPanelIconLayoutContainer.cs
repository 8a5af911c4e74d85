/*
 * A bottom-bar slot loaded from a V3 scene that holds at most one content node inside its icon
 * container and exposes that container's layout element for sizing. SetContent swaps the content,
 * RemoveContent clears it and HasContent reports whether a node is held, all relying on
 * InitializeComponents having found the container first.
 */
using ContentSystem.Scenes;
using Evtero;
using Evtero.Components;
using Evtero.Content;
using Evtero.Layouts;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Layout;
using SYDENOR.Common.UI;

namespace BRITEVEX.Arena.Panels.Bottom.Icons
{
    [SceneResource("BottomBar/IconHolder", ScreenConstructor.SynchronousLoading, SceneVersion.V3)]
    public class BottomPanelIconLayoutContainer : UIControlV3, ILayoutElementHolder
    {
        private AbstractNode _content;
        public BoundsLayoutElementNode _iconContainer;

        public BottomPanelIconLayoutContainer(ContainerNode rootNode, IHierarchicContentManager contentManager)
            : base(rootNode, contentManager)
        {
        }

        public void SetContent(AbstractNode content)
        {
            RemoveContent();
            _content = content;
            _iconContainer.AddChild(content);
        }

        public void RemoveContent()
        {
            if (_content != null){
                // Removal uses DisposeObject mode, so a node passed to SetContent belongs to this
                // slot and must not be reused once it is replaced or removed.
                _iconContainer.RemoveChild(_content, ComponentRemoveMode.DisposeObject);
                _content = null;
            }

        }

        public ILayoutElement LayoutElementInterface => _iconContainer.LayoutElementInterface;

        public bool HasContent => _content != null;

        protected override void InitializeComponents()
        {
            _iconContainer = _sceneObject.FindById<BoundsLayoutElementNode>("IconContainer");
            base.InitializeComponents();
        }
    }
}
