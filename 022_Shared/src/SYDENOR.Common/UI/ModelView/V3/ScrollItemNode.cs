/*
 * Wraps one scene node as a scroll list item. The constructor stores the content manager, takes
 * the node's bounding size as the item size and exposes the node as the only view. It then runs
 * the InitializeComponents hook and, only after that, marks the scene as initialized.
 */
using Evtero.Components;
using Evtero.Content;
using Evtero.Scene.V3;

namespace SYDENOR.Common.UI.ModelView.V3
{
    public class ScrollItemNode : BaseScrollItemNode
    {
        protected readonly IHierarchicContentManager ContentManager;

        public ScrollItemNode(AbstractNode node, IHierarchicContentManager contentManager) : base(node)
        {
            ContentManager = contentManager;
            ItemSize = node.BoundingRect.Size;
            Views = new GameComponent[] { node };
            // InitializeComponents is virtual and is called from this constructor, so an override
            // runs before any derived constructor body. The override can rely on ContentManager,
            // ItemSize and Views, but not on fields that a derived constructor assigns.
            InitializeComponents();
            // This is set only after the hook returns, so IsSceneInitialized is still false while
            // an override of InitializeComponents runs.
            IsSceneInitialized = true;
        }

        protected bool IsSceneInitialized { get; private set; }

        protected virtual void InitializeComponents()
        {
        }
    }
}
