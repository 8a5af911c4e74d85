/*
 * Picks a content manager for a storage location: the first file entry ending in package.zip or
 * package.bip becomes a zip-backed or binary-package-backed manager, and if none is found a plain
 * manager reads straight from the storage. Each result is wrapped in a hierarchic manager with no
 * parent and tagged with a path.
 */
using System;
using System.IO;
using ContentSystem;
using Evtero;
using Evtero.Content;
using Evtero.Resource.Package;
using Evtero.Storage;
using Evtero.Utils;
using XLog;

namespace SYDENOR.Common
{
    public class ContentBuilder : IContentBuilder
    {
        private readonly Game _game;

        public ContentBuilder(Game game)
        {
            _game = game;
        }

        public IHierarchicContentManager Build(IFileStorage storage, string rootPath)
        {
            IHierarchicContentManager contentManager = null;
            var entries = storage.GetEntries();
            // Scan order follows GetEntries; the first matching package ends the loop, so later
            // packages are ignored and other files are only logged.
            foreach (var entry in entries)
            {
                if (entry.Type != StorageEntry.EntryType.File)
                    continue;

                var subpath = PathUtils.GetSubPath(entry.Path, rootPath);
                if (entry.Path.EndsWith("package.zip"))
                {
                    contentManager = BuildZip(storage, rootPath, subpath);
                    break;
                }

                if (entry.Path.EndsWith("package.bip"))
                {
                    contentManager = BuildBinary(storage, rootPath, subpath);
                    break;
                }

                Log.Debug("Skipping " + entry.Path + " because it is neither zip nor bip package");
            }
            // The fallback tag is the storage root with the rootPath prefix cut off, e.g. root
            // "a/b/c" and rootPath "a/b" give "/c"; Substring throws if rootPath is longer than
            // the root.
            return contentManager ?? new HierarchicContentManager(null, new ContentManager(_game, storage))
            {
                Tag = storage.RootDirectory.Substring(rootPath.Length)
            };
        }

        public IHierarchicContentManager BuildZip(IFileStorage storage, string rootPath, string zipPath)
        {
            // The storage receives only the file name, while the tag keeps the full sub-path with
            // normalized slashes.
            var zipArchive = storage.CreateZipArchive(Path.GetFileName(zipPath), false);
            var zipStorage = new ZipStorage(zipArchive, string.Empty);
            var content = new ContentManager(_game, zipStorage);
            content.Tag = PathUtils.NormalizeSlashes(zipPath);
            return new HierarchicContentManager(null, content);
        }

        public IHierarchicContentManager BuildBinary(IFileStorage storage, string rootPath, string bipPath)
        {
            var packageSource = storage.CreateBinaryPackage(Path.GetFileName(bipPath), true);
            // A null package source is turned into an exception naming the package path.
            if (packageSource == null)
            {
                throw new InvalidOperationException("Package " + bipPath + " couldn't be loaded");
            }
            var content = new PackageContentManager(_game, packageSource)
            {
                Tag = PathUtils.NormalizeSlashes(bipPath)
            };
            return new HierarchicContentManager(null, content);
        }

        private static readonly Logger Log = LogManager.Default.GetLogger("ContentBuilder");
    }
}
