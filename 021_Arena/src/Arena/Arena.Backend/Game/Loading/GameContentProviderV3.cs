using System.Collections.Generic;
using System.IO;


using ContentSystem;

using Core.Storage;

using Evtero.Storage;

using BRITEVEX.Shared.Common;
using Evtero.Content;
using SYDENOR.Common.Resources;

namespace BRITEVEX.Arena.Game
{
    public class GameContentProviderV3 : IGameContentProvider
    {
        private readonly GameContentHierarchyBuilder _builder;
        private readonly IDirectory _resDir;

        public GameContentProviderV3(GameContentHierarchyBuilder builder, IDirectory resDir)
        {
            _builder = builder;
            _resDir = resDir;
        }

        public ContentHierarchy CreateContentHierarchy(int gameId)
        {
            FileStorage storage = new FileStorage(Path.Combine(_resDir.Path, $"game{gameId}"));
            return _builder.Build(storage);
        }

        public ResourceHierarchyHolder GameContentManagers(int gameId)
        {
            var hierarchy = CreateContentHierarchy(gameId);
            var map = new Dictionary<string, IHierarchicContentManager>();
            AddToMap(hierarchy.Root, map);
            return new ResourceHierarchyHolder(map, hierarchy.Root.ContentManager, hierarchy.Dispose);
        }

        private static void AddToMap(ContentNode node, Dictionary<string, IHierarchicContentManager> map)
        {
            if (node.ContentManager != null && node.Path != null && !map.ContainsKey(node.Path))
                map.Add(node.Path, node.ContentManager);
            foreach (var child in node.Children)
                AddToMap(child, map);
        }

        public void Dispose()
        {
            // do nothing
        }
    }
}
