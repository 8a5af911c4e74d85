using Evtero.Content;

namespace SYDENOR.Common.UI
{
    public static class ContentManagerExtensions
    {
        /// <summary>Lets go of the assets of the manager and of every manager under it.</summary>
        public static void UnloadHierarchy(this IHierarchicContentManager contentManager)
        {
            foreach (var child in contentManager.Children)
            {
                var hierarchic = child as IHierarchicContentManager;
                if (hierarchic != null)
                    hierarchic.UnloadHierarchy();
                else
                    child.UnLoad();
            }
            contentManager.UnLoad();
        }

        /// <summary>A manager of either kind: a hierarchic one with the managers under it, any other by itself.</summary>
        public static void UnloadHierarchy(this IContentManager contentManager)
        {
            var hierarchic = contentManager as IHierarchicContentManager;
            if (hierarchic != null)
                hierarchic.UnloadHierarchy();
            else
                contentManager.UnLoad();
        }
    }
}
