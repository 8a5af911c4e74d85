/*
 * Hierarchy node whose own manager has neither game nor storage, so name-based loads fall through
 * to its parent.
 */
namespace Evtero.Content
{
    public class ContentManagerNode : HierarchicContentManager
    {
        public ContentManagerNode(IHierarchicContentManager parent = null)
            : base(parent, new ContentManager(null))
        {
        }
    }
}
