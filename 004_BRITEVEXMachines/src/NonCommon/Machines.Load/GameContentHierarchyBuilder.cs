/*
 * Builds a game's content hierarchy from file storage and attaches it under the shared
 * "Game/Common" content node. Before attaching, it moves the root's "loading", "slot" and "bonus"
 * children under its "common" child. The returned hierarchy's release callback disposes that
 * shared node and the storage.
 */
using System.Linq;
using ContentSystem;
using Evtero.Storage;

namespace BRITEVEX.Machines.Load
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
            // The hierarchy is rearranged before it is attached, so the shared node only ever
            // receives the rearranged tree.
            var hierarchyRoot = new ContentHierarchyBuilder(_contentBuilder).Build(storage);
            RebuildHierarchy(hierarchyRoot);

            var gameCommonConetntNode = _contentProvider.Get("Game/Common");
            gameCommonConetntNode.AddChild(hierarchyRoot);
            
            // The storage is owned by the returned hierarchy from here on; releasing the hierarchy
            // disposes it together with the fetched common node.
            return new ContentHierarchy(hierarchyRoot, () =>
            {
                gameCommonConetntNode.Dispose();
                storage.Dispose();
            });
        }

        private static void RebuildHierarchy(ContentNode node)
        {
            // Only direct children of the root are checked, with exact key matches. Without a
            // "common" child nothing moves; otherwise each of the other three that exists is
            // reparented under it.
            var commonNode = node.Children.FirstOrDefault(n => n.Key == "common");
            if (commonNode != null)
            {
                var loadingNode = node.Children.FirstOrDefault(n => n.Key == "loading");
                if (loadingNode != null)
                    loadingNode.Parent = commonNode;

                var slotNode = node.Children.FirstOrDefault(n => n.Key == "slot");
                if (slotNode != null)
                    slotNode.Parent = commonNode;

                var bonusNode = node.Children.FirstOrDefault(n => n.Key == "bonus");
                if (bonusNode != null)
                    bonusNode.Parent = commonNode;
            }
        }
    }
}
