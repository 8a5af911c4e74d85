/*
 * Supplies game content from one fixed zip file whatever game id is asked for. Each call opens the
 * zip through file storage, builds a resource hierarchy from it, and returns the map and content
 * manager with the storage's Dispose as the cleanup action.
 */
using System.IO;
using Evtero;
using Evtero.Content;
using Evtero.Storage;
using SYDENOR.Common.Resources;
using BRITEVEX.Shared.Common;
using SyncPclStorage;

namespace BRITEVEX.Arena.Stand
{
    using Game = Evtero.Game;
    public class StandGameContentProvider : IGameContentProvider
    {
        public StandGameContentProvider(Game game, IFile zipFile)
        {
            _game = game;
            _zipFile = zipFile;
        }

        public ResourceHierarchyHolder GameContentManagers(int gameId)
        {
            var hierarchyBuilder = new ResourceHierarchyBuilder(_game);

            // The path is split so FileStorage is rooted at the zip's folder and the entry is
            // opened by its file name.
            var entryName = Path.GetFileName(_zipFile.Path);
            var entryDirectory = Path.GetDirectoryName(_zipFile.Path);

            var entry = ZipFile.CreateZipFile(new FileStorage(entryDirectory), entryName);
            var storage = new ZipFileStorage(entry, string.Empty);

            hierarchyBuilder.Build(storage);

            var hierarchyMap = hierarchyBuilder.Map;

            return new ResourceHierarchyHolder(hierarchyMap, hierarchyBuilder.ContentMgr, storage.Dispose);
        }

        private readonly Game _game;
        private readonly IFile _zipFile;
    }
}
