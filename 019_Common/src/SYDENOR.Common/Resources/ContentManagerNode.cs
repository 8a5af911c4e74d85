/*
 * Walks a storage tree recursively and builds a matching tree of content managers, giving a new
 * manager only to directories that directly hold files and recording each one in Map under its
 * path relative to the root. Build must run first, because it sets the root path and the map that
 * the private helpers use. A directory holding a file whose path ends in "package.zip" gets a
 * manager that reads from that zip instead of from the directory. A directory without files adds
 * no level: its subdirectories attach to the inherited manager.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Evtero;
using Evtero.Content;
using Evtero.Storage;
using Evtero.Src.Utils;

namespace SYDENOR.Common.Resources
{
    public class ResourceException : Exception
    {
        public ResourceException()
        {
        }

        public ResourceException(string message)
            : base(message)
        {
        }

        public ResourceException(string message, Exception inner) : base(message, inner)
        {
        }
    }


    public class ResourceHierarchyBuilder
    {
        #region Constants and Fields

        private readonly Game _game;

        private string _rootPath;

        #endregion

        #region Constructors and Destructors

        public ResourceHierarchyBuilder(Game game)
        {
            _game = game;
        }

        #endregion

        #region Public Properties

        public Dictionary<string, IHierarchicContentManager> Map { get; protected set; }

        public IHierarchicContentManager ContentMgr { get; protected set; }

        #endregion

        #region Public Methods and Operators

        public void Build(IFileStorage rootStorage)
        {
            // The root path must be set before recursing, since tags and map keys are cut from it
            // by its length; a fresh Map means repeated Build calls don't collide with old keys.
            _rootPath = rootStorage.RootDirectory;
            Map = new Dictionary<string, IHierarchicContentManager>();
            ContentMgr = BuildHierarchy(null, rootStorage);
        }

        #endregion

        #region Methods

        private IHierarchicContentManager BuildHierarchy(IHierarchicContentManager parentContentMgr, IFileStorage storage)
        {
            // At the top, with no parent, a ContentManagerNode tagged with the root directory
            // stands in; deeper down, the parent is reused.
            var contentManager = parentContentMgr ?? new ContentManagerNode { Tag = storage.RootDirectory };

            StorageEntry[] entries = storage.GetEntries();

            StorageEntry[] files =
                entries.Where(e => e.Type == StorageEntry.EntryType.File).ToArray();

            var zipFiles = files.Where(f => IsPackage(f.Path)).ToArray();

            if (files.Any())
            {
                if (zipFiles.Any())
                {
                    // More than one zip file within a directory is not suppported.
                    // But it is possible to nest zip files...
                    StorageEntry zipEntry = zipFiles.First();
                    var zipStorage = new ZipFileStorage(ZipFile.CreateZipFile(storage, Path.GetFileName(zipEntry.Path), false), string.Empty);
                    var contentMgr = new HierarchicContentManager(parentContentMgr, _game, zipStorage, false)
                    {
                        Tag = zipEntry.Path.Substring(_rootPath.Length)
                    };
                    contentManager = contentMgr;
                }
                else
                {
                    // The manager gets its own substorage at the same root, because
                    // BuildSubdirectory disposes the storage passed in here once recursion
                    // returns.
                    var contentMgr = new HierarchicContentManager(parentContentMgr, _game, storage.CreateSubStorage(string.Empty), false)
                    {
                        Tag = storage.RootDirectory.Substring(_rootPath.Length)
                    };
                    contentManager = contentMgr;
                }

                // The key is the directory path, even when a zip backs the manager.
                AddName(storage.RootDirectory, contentManager);
            }

            IEnumerable<StorageEntry> directories = entries.Where(e => e.Type == StorageEntry.EntryType.Directory);

            foreach (StorageEntry e in directories)
            {
                BuildSubdirectory(contentManager, e, storage);
            }

            return contentManager;
        }

        public static string GetSubPath(string childPath, string parentPath)
        {
            Guard.IsTrue(childPath.StartsWith(parentPath));
            var abs = childPath.Substring(parentPath.Length);
            var local = abs.Trim('\\', '/');
            return local;
        }

        private void BuildSubdirectory(IHierarchicContentManager contentMgr, StorageEntry entry, IFileStorage storage)
        {
            var path = GetSubPath(entry.Path, storage.RootDirectory);
            using (IFileStorage directory = storage.CreateSubStorage(path))
            {
                BuildHierarchy(contentMgr, directory);
            }
        }

        private void AddName(string directoryPath, IHierarchicContentManager contentMgr)
        {
            var withoutRootPath = GetSubPath(directoryPath, _rootPath);
            // Dictionary.Add throws on a key that is already present.
            Map.Add(PathUtils.FixSlashes(withoutRootPath), contentMgr);
        }

        private static bool IsPackage(string path)
        {
            // The match is by case-sensitive suffix, so "mypackage.zip" also counts.
            return path.EndsWith("package.zip");
        }

        #endregion
    }
}
