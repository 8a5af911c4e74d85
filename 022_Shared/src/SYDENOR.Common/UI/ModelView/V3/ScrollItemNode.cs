using Evtero;
using Evtero.Components;
using Evtero.Content;
using Evtero.Scene.V3;

namespace SYDENOR.Common.UI.ModelView.V3
{
    /// <summary>
    /// An item a scroll view shows, made from a scene node: the node is its one view and its BoundingRect size the
    /// item's size. Subclasses find their nodes in InitializeComponents, which runs in the constructor.
    /// </summary>
    public class ScrollItemNode : BaseScrollItemNode
    {
        protected readonly IHierarchicContentManager ContentManager;

        public ScrollItemNode(AbstractNode node, IHierarchicContentManager contentManager) : base(node)
        {
            ContentManager = contentManager;
            ItemSize = node.BoundingRect.Size;
            Views = new GameComponent[] { node };
            InitializeComponents();
            IsSceneInitialized = true;
        }

        /// <summary>Whether the item's scene nodes were found (InitializeComponents ran).</summary>
        protected bool IsSceneInitialized { get; private set; }

        protected virtual void InitializeComponents()
        {
        }
    }
}
