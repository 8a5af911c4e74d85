/*
 * Builds a game's content tree from file storage, moves the older top-level nodes under "common",
 * and attaches the result to the shared "Game/Common" content node. The returned ContentHierarchy
 * holds a cleanup that disposes that shared node and the storage. Callers therefore pass ownership
 * of the storage to Build.
 */
using System.Linq;


using ContentSystem;
using Evtero.Storage;

namespace BRITEVEX.Arena.Game
{
    public class GameContentHierarchyBuilder
    {
        private readonly IContentBuilder _contentBuilder;
        private readonly IContentProvider _contentProvider;
        

        public GameContentHierarchyBuilder(IContentBuilder contentBuilder, IContentProvider contentProvider)
        {
            _contentBuilder = contentBuilder;
            _contentProvider = contentProvider;
        }

        public ContentHierarchy Build(IFileStorage storage)
        {
            var hierarchy = new ContentHierarchyBuilder(_contentBuilder).Build(storage);
            RebuildHierarchy(hierarchy);
            var gameCommonContentNode = _contentProvider.Get("Game/Common");
            gameCommonContentNode.AddChild(hierarchy);
            // The cleanup disposes the "Game/Common" node taken from the provider, not only the
            // subtree built here.
            return new ContentHierarchy(hierarchy, () =>
            {
                gameCommonContentNode.Dispose();
                storage.Dispose();
            });
        }

        /// <summary>
        /// Конвертация старых зип внутриигрового контента в один общий С Жирным нодом common
        /// </summary>
        private static void RebuildHierarchy(ContentNode node)
        {
            // Only when a "common" child exists are "loading", "slot" and "bonus" re-parented
            // under it; each missing one is skipped. Example: top-level children common, slot and
            // bonus end with slot and bonus under common. Keys must match exactly, and only direct
            // children are checked.
            var common = node.Children.FirstOrDefault(n => n.Key == "common");
            if (common != null)
            {
                var loading = node.Children.FirstOrDefault(n => n.Key == "loading");
                if (loading != null)
                {
                    loading.Parent = common;
                }
                var slot = node.Children.FirstOrDefault(n => n.Key == "slot");
                if (slot != null)
                {
                    slot.Parent = common;
                }
                var bonus = node.Children.FirstOrDefault(n => n.Key == "bonus");
                if (bonus != null)
                {
                    bonus.Parent = common;
                }
            }
        }
    }
}
