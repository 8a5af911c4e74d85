/*
 * Builds a content hierarchy for one game from a directory named "game" followed by the id.
 * Embedded content comes from a sub-storage of the injected static storage. Other content comes
 * from a file storage over that subdirectory of the resource directory. GameContentManagers
 * converts the result into a resource holder.
 */
using ContentSystem;
using Core.Storage;
using Evtero.Storage;
using BRITEVEX.Shared.Common;

namespace BRITEVEX.Machines.Load
{
    public class GameContentProviderV3 : IGameContentProvider
    {
        private readonly IFileStorage _staticStorage;
        private readonly GameContentHierarchyBuilder _builder;
        private readonly IDirectory _resDir;

        public GameContentProviderV3(IFileStorage staticStorage, GameContentHierarchyBuilder builder, IDirectory resDir)
        {
            _staticStorage = staticStorage;
            _builder = builder;
            _resDir = resDir;
        }

        public ContentHierarchy CreateContentHierarchy(int gameId, bool isEmbedded = false)
        {
            var dirPath = "game" + gameId;
            var storage = isEmbedded
                ? _staticStorage.CreateSubStorage(dirPath)
                : new FileStorage(_resDir.Subdirectory(dirPath).Path);

            return _builder.Build(storage);
        }

        /// <summary>
        /// Uses the default isEmbedded value of false, so this always reads from the resource
        /// directory.
        /// </summary>
        public SYDENOR.Common.Resources.ResourceHierarchyHolder GameContentManagers(int gameId)
        {
            return CreateContentHierarchy(gameId).ToResourceHierarchyHolder();
        }

        /// <summary>
        /// Nothing to release; storages made in CreateContentHierarchy are not tracked here.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
