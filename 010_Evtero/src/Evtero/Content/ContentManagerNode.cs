namespace Evtero.Content
{
    /// <summary>
    /// A node of the content tree with no content of its own: it joins the managers hung under it and asks its parent.
    /// </summary>
    public class ContentManagerNode : HierarchicContentManager
    {
        public ContentManagerNode(IHierarchicContentManager parent = null)
            : base(parent, new ContentManager(null))
        {
        }
    }
}
