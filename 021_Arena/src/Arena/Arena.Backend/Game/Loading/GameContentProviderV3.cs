/*
 * Supplies a game's content from the folder "game" plus its id under the resources directory and
 * leaves tree building to GameContentHierarchyBuilder.
 */
using System.IO;


using ContentSystem;

using Core.Storage;

using Evtero.Storage;

using BRITEVEX.Shared.Common;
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
            // For gameId 42 this reads "<resDir>/game42". The storage is disposed by the
            // hierarchy's cleanup, not here.
            FileStorage storage = new FileStorage(Path.Combine(_resDir.Path, $"game{gameId}"));
            return _builder.Build(storage);
        }

        public ResourceHierarchyHolder GameContentManagers(int gameId)
        {
            // Each call builds a new hierarchy. Dispose has nothing to release because each
            // hierarchy owns its storage.
            return CreateContentHierarchy(gameId).ToResourceHierarchyHolder();
        }

        public void Dispose()
        {
            // do nothing
        }
    }
}
