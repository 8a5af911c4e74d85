/*
 * Holder that places one content node inside a bounds layout element and exposes that element's
 * layout interface, so it can take part in a layout group.
 */
using ContentSystem.Scenes;
using Evtero.Content;
using Evtero.Layouts;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Layout;
using SYDENOR.Common.UI;

namespace BRITEVEX.Shared.SlotoClub.ClubArena.UI
{
    // scene path and node names chosen: no scene of the sources gives them
    [SceneResource("SlotoClub/Benefits/sceneSlotoClubBonusIconContainer.object", ScreenConstructor.SharedCM, SceneVersion.Version3)]
    public class SlotoClubBonusIconContainerView : UIControlV3, ILayoutElementHolder
    {
        private AbstractNode _content;

        public BoundsLayoutElementNode _iconContainer;

        public SlotoClubBonusIconContainerView(ContainerNode rootNode, IHierarchicContentManager contentManager)
            : base(rootNode, contentManager)
        {
        }

        /// <summary>
        /// Forwards to the icon container, so it needs InitializeComponents to have run.
        /// </summary>
        public ILayoutElement LayoutElementInterface => _iconContainer.LayoutElementInterface;

        public void AddContent(AbstractNode content)
        {
            // Replacing content removes the previous node with DisposeObject, so a node passed to
            // AddContent is disposed when the next one arrives.
            if (_content != null)
            {
                _iconContainer.RemoveChild(_content, ComponentRemoveMode.DisposeObject);
            }

            _content = content;
            _iconContainer.AddChild(content);
        }

        protected override void InitializeComponents()
        {
            _iconContainer = _sceneObject.FindById<BoundsLayoutElementNode>("IconContainer");
            base.InitializeComponents();
        }
    }
}
