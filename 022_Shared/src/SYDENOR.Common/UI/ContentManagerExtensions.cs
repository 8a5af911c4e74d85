/*
 * Unloads a content manager together with every manager below it, children before their parent,
 * recursing into any child that has children of its own.
 */
using Evtero.Content;

namespace SYDENOR.Common.UI
{
    public static class ContentManagerExtensions
    {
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

        /// <summary>
        /// Extension overloads bind by static type, so this one checks the runtime type and routes
        /// hierarchic managers to the recursive unload.
        /// </summary>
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
