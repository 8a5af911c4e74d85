/*
 * Locates a game's zip package and builds its content hierarchy. The search order is: the override
 * directory (only in override mode), then the app's bundled "package.zip", then the resource
 * directory. Each backing storage is opened on first use and kept for the provider's lifetime.
 * Dispose releases only the storages that were opened.
 */
using System;
using Core.Storage;
using Evtero;
using Evtero.Ext;
using Evtero.Storage;
using Evtero.Utils;
using Evtero.Zip;
using BRITEVEX.Shared.Common;

namespace BRITEVEX.Machines.Load
{
    public class GameContentProvider : IGameContentProvider, IDisposable
    {
        private readonly Game _game;
        private readonly GameContentHierarchyBuilder _builder;
        private readonly Core.Storage.IDirectory _resDir;
        private readonly Core.Storage.IDirectory _overrideResDir;
        /// <summary>
        /// These three storages start as null and are filled lazily by their getters.
        /// </summary>
        private IFileStorage _resStorage;
        private IFileStorage _overrideResStorage;
        private IFileStorage _assetsStorage;

        public GameContentProvider(Game game, GameContentHierarchyBuilder builder, Core.Storage.IDirectory resDir,
            Core.Storage.IDirectory overrideResDir)
        {
            _game = game;
            _builder = builder;
            _resDir = resDir;
            _overrideResDir = overrideResDir;
        }

        public ContentSystem.ContentHierarchy CreateContentHierarchy(int gameId, bool isEbedded)
        {
            // Each call opens a new ZipStorage, which the builder hands to the returned hierarchy
            // to dispose.
            var storage = new ZipStorage(GetGameZipFile(gameId));
            return _builder.Build(storage);
        }

        public SYDENOR.Common.Resources.ResourceHierarchyHolder GameContentManagers(int gameId)
        {
            // Builds a new hierarchy on every call and converts it to a resource holder.
            return ContentSystem.ContentHierarchyExtensions.ToResourceHierarchyHolder(CreateContentHierarchy(gameId, false));
        }

        private ZipArchive GetGameZipFile(int gameId)
        {
            ZipArchive zipFile = null;
            var packageName = GamePackageNameFormatter.GetPackageName(gameId);
            if (SYDENOR.Common.RemoteResourcesMode.IsOverride)
            {
                zipFile = GetOverrideResStorageZipFile(packageName);
            }
            // For example, with override mode off and the package missing from package.zip, the
            // asset lookup returns null and the resource directory is used. The last source's
            // result is returned as is.
            return zipFile ?? GetAssetStorageZipFile(packageName) ?? GetResStorageZipFile(packageName);
        }

        private ZipArchive GetOverrideResStorageZipFile(string packageName)
        {
            if (_overrideResStorage == null)
            {
                _overrideResStorage = new FileStorage(_overrideResDir.Path);
            }
            return _overrideResStorage.CreateZipArchive(packageName);
        }

        private ZipArchive GetAssetStorageZipFile(string packageName)
        {
            if (_assetsStorage == null)
            {
                var assetsZipFile = _game.Platform.FileSystem.AssetStorage.CreateZipArchive("package.zip");
                _assetsStorage = new ZipStorage(assetsZipFile);
            }

            // Returns null when package.zip has no entry with that name, which moves the search on
            // to the resource directory.
            return _assetsStorage.StreamExists(packageName) ? _assetsStorage.CreateZipArchive(packageName) : null;
        }

        private ZipArchive GetResStorageZipFile(string packageName)
        {
            if (_resStorage == null)
            {
                _resStorage = new FileStorage(_resDir.Path);
            }
            return _resStorage.CreateZipArchive(packageName);
        }

        public void Dispose()
        {
            // Each storage may still be null if its lookup never ran, so the calls go through
            // DisposeIfNotNull.
            _resStorage.DisposeIfNotNull();
            _assetsStorage.DisposeIfNotNull();
            _overrideResStorage.DisposeIfNotNull();
        }
    }
}
