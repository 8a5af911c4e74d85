/*
 * Maps folder paths of a zipped asset package to hierarchical content managers and counts how many
 * holders use each one, so that content is unloaded once nobody holds it. The constructor builds
 * the local hierarchy from package.zip, then reads the scene height and an optional remote-assets
 * version from it. External packages can later be attached under ids whose nearest local ancestor
 * becomes their parent. GetOwnedContentManager increments a path's counter and returns an
 * OwnedResource whose Dispose decrements it and, at zero, unloads the highest unused ancestor.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Evtero;
using Evtero.Content;
using Evtero.Storage;
using BRITEVEX.Shared.Logging;
using XLog;

namespace SYDENOR.Common.Resources
{
    public class ResourceManager : IDisposable
    {
        private readonly IHierarchicContentManager _rootContentManager;
        public readonly bool DownloadFromServer;

        /// <summary>
        /// Local managers keyed by folder path; assigned once in the constructor and only read
        /// afterwards, so lookups in it take no lock.
        /// </summary>
        private readonly Dictionary<string, Counter<IHierarchicContentManager>> _map;
        /// <summary>
        /// Runtime-attached managers keyed by id; the add, remove and lookup methods lock on this
        /// dictionary itself.
        /// </summary>
        private readonly Dictionary<string, Counter<IHierarchicContentManager>> _mapExt;
        private readonly Game _game;

        public readonly string RemoteAssetsVersion;

        public ZipFileStorage AssetStorage;

        public readonly int CoordinateSystemHeight;

        public ResourceManager(Game platform)
        {
            Log.Info(LogCategory.Resources | LogCategory.Init, "Building content manager hierarchy...");

            _game = platform;
            ResourceHierarchyBuilder builder = new ResourceHierarchyBuilder(platform);
            ZipFile zip = ZipFile.CreateZipFile(platform.Platform.FileSystem.AssetStorage, "package.zip", false);
            AssetStorage = new ZipFileStorage(zip, string.Empty);
            builder.Build(AssetStorage);
            this._rootContentManager = builder.ContentMgr;

            _map = builder.Map.ToDictionary(kv => kv.Key, kv => new Counter<IHierarchicContentManager>(kv.Value));

            _mapExt = new Dictionary<string, Counter<IHierarchicContentManager>>();

            // Must follow the assignment of _rootContentManager, since DetermineCoordinateSystem
            // opens scene.resolution through it.
            CoordinateSystemHeight = DetermineCoordinateSystem();

            // Item1 is true only when assets.version exists in the package, and Item2 is then its
            // first trimmed line; otherwise the pair is false and an empty string.
            var tuple = GetRemoteAssetsSettings();
            DownloadFromServer = tuple.Item1;
            RemoteAssetsVersion = tuple.Item2;

            Log.Info(LogCategory.Resources | LogCategory.Init, "Building content manager hierarchy... OK");
        }

        public void AddExternalResourcesAs(IFileStorage storage, string id)
        {
            // Ids are checked only against local folders; an id already present in _mapExt is
            // simply overwritten below.
            if (_map.ContainsKey(id))
            {
                string mgs = string.Format("Content Manager [{0}] already exists as local!", id);
                Log.Warn(LogCategory.Resources, mgs);
                throw new ResourceException(mgs);
            }

            var cm = CreateContentManager(storage, id);

            lock (_mapExt)
            {
                _mapExt[id] = new Counter<IHierarchicContentManager>(cm);
            }
        }

        private IHierarchicContentManager CreateContentManager(IFileStorage storage, string id)
        {
            Counter<IHierarchicContentManager> parentCM;

            string p = id;
            // Strips one trailing segment per pass until a local entry is found. For id "a/b/c" it
            // tries "a/b", then "a", then the empty path; an id without a slash goes straight to
            // the empty path.
            do
            {
                var sepIdx = p.LastIndexOf('/');
                p = sepIdx == -1 ? string.Empty : p.Substring(0, p.LastIndexOf('/'));
                _map.TryGetValue(p, out parentCM);
            } while (parentCM == null && p != string.Empty);

            ZipFile zipFile = ZipFile.CreateZipFile(storage, "package.zip", false);
            ZipFileStorage assetsStorage = new ZipFileStorage(zipFile, string.Empty);
            // The external content is read from a package.zip inside the given storage, and the
            // Tag records the id joined with that file name.
            var cm = new HierarchicContentManager(parentCM.Resource, _game, assetsStorage, false) { Tag = id + "/package.zip" };

            return cm;
        }

        public void RemoveExternalResource(string id)
        {
            Log.Debug(LogCategory.Resources | LogCategory.Delete, string.Format("Remove external resources with id {0}", id));
            Counter<IHierarchicContentManager> cm;
            lock (_mapExt)
            {
                if (_mapExt.TryGetValue(id, out cm))
                {
                    // The entry is removed from the map inside the lock before disposal, so a
                    // locked lookup cannot return a manager that is being disposed.
                    _mapExt.Remove(id);
                    cm.Resource.Dispose();
                }
            }
        }

        private Tuple<bool, String> GetRemoteAssetsSettings()
        {
            Log.Debug(LogCategory.Resources | LogCategory.Read, string.Format("Getting remote assets settings"));
            try
            {
                if (AssetStorage.StreamExists("assets.version"))
                {
                    using (var tfileStream = AssetStorage.OpenStream("assets.version"))
                    using (var textReader = new StreamReader(tfileStream))
                    {
                        var version = textReader.ReadLine().Trim();
                        return new Tuple<bool, String>(true, version);
                    }
                }

                Log.Trace(LogCategory.Resources | LogCategory.Read, string.Format("\"{0}\" doesn't exist in asset storage", "assets.version"));
            }
            catch (Exception e)
            {
                Log.Warn(LogCategory.Resources | LogCategory.Read, "Unable to read remote assets settings", e);
                throw new ResourceException("Unable to read remote assets settings", e);
            }
            return new Tuple<bool, string>(false, string.Empty);
        }

        private int DetermineCoordinateSystem()
        {
            Log.Debug(LogCategory.Resources, "Determine coordinate system");
            try
            {
                using (var stream = _rootContentManager.OpenStream("scene.resolution"))
                using (var textreader = new StreamReader(stream))
                {
                    // Only the first line is parsed, so a file whose first line is "1080" yields
                    // 1080; a missing file or a non-numeric first line ends up in the catch below.
                    return Int32.Parse(textreader.ReadLine().Trim());
                }
            }
            catch (Exception e)
            {
                Log.Warn(LogCategory.Resources, "Unable to determine resource coordinate system. Check \"scene.resolution\" file Assets root");
                throw new ResourceException("Unable to determine resource coordinate system. Check \"scene.resolution\" file Assets root", e);
            }
        }
        
        private static readonly Logger Log = LogManager.Default.GetLogger("ResourceManager", null);

        public OwnedResource<IHierarchicContentManager> GetOwnedContentManager(string path)
        {
            Counter<IHierarchicContentManager> contentManager;

            if (!_map.TryGetValue(path, out contentManager))
            {
                lock (_mapExt)
                {
                    if (!_mapExt.TryGetValue(path, out contentManager))
                    {
                        var message = string.Format("Couldn't find folder: '{0}'", path);
                        Log.Warn(LogCategory.Resources, message);
                        throw new ResourceException(message);
                    }
                }
            }

            // Logs only when the count goes from zero to one, which marks the first holder of this
            // path.
            if (contentManager.UsageCount == 0)
            {
                Log.Trace(LogCategory.Resources, string.Format("Taking '{0}'", path));
            }
            contentManager.UsageCount++;

            // The callback captures the same Counter object that is stored in the map. Each
            // Dispose of the returned wrapper therefore decrements the shared count, and the
            // unload check runs against the live state.
            return new OwnedResource<IHierarchicContentManager>(contentManager.Resource, () =>
            {
                contentManager.UsageCount--;

                if (contentManager.UsageCount <= 0)
                {
                    Unload(path);
                }
            });
        }

        private void Unload(string path)
        {
            var cm = GetContentManagerUnsafe(path);

            // Does nothing while this manager or any descendant still has a positive count.
            if (IsSelfOrChildrenAreUsed(cm)) return;

            Log.Trace(LogCategory.Resources | LogCategory.Dispose, string.Format("Unloading '{0}'", path));

            var cmToUnload = cm;

            // Climbs while the parent subtree is entirely unused. For example, releasing "ui/menu"
            // while "ui" and all its children are at zero but the root is held stops at "ui", and
            // UnLoad is called on "ui".
            while (cmToUnload.Parent != null && !IsSelfOrChildrenAreUsed(cmToUnload.Parent))
            {
                cmToUnload = cmToUnload.Parent;
            }

            cmToUnload.UnLoad();
        }

        /// <summary>
        /// Finds the counter by reference in both maps with a linear scan. It throws if the manager
        /// is in neither map, such as a parent that was never registered.
        /// </summary>
        private int GetUsageCount(IContentManager cm)
        {
            var counter = _map.Values.FirstOrDefault(c => c.Resource == cm) ??
                          _mapExt.Values.FirstOrDefault(c => c.Resource == cm);
            if (counter == null)
            {
                throw new ResourceException(String.Format("Returned CM {0} has modified hierarchy", cm));
            }
            return counter.UsageCount;
        }

        private bool IsSelfOrChildrenAreUsed(IContentManager cm)
        {
            var uses = GetUsageCount(cm);
            if (uses > 0)
            {
                return true;
            }

            var hiercm = cm as IHierarchicContentManager;

            // Recurses depth-first through the children; a manager that is not hierarchical counts
            // as used only through its own counter.
            return hiercm != null && hiercm.Children.Any(IsSelfOrChildrenAreUsed);
        }

        /// <summary>
        /// Returns the manager without touching its usage count, so the caller gains no ownership
        /// and the manager may be unloaded while still in use.
        /// </summary>
        public IHierarchicContentManager GetContentManagerUnsafe(string path)
        {
            Counter<IHierarchicContentManager> contentManager;

            if (!_map.TryGetValue(path, out contentManager))
            {
                lock (_mapExt)
                {
                    if (!_mapExt.TryGetValue(path, out contentManager))
                    {
                        throw new ResourceException(string.Format("Couldn't find folder: '{0}'", path));
                    }
                }
            }

            return contentManager.Resource;
        }

        /// <summary>
        /// Unloads directly, ignoring usage counts. An unknown path only logs a warning instead of
        /// throwing.
        /// </summary>
        public void UnloadContentManager(string path)
        {
            Counter<IHierarchicContentManager> contentManager = null;

            if (!_map.TryGetValue(path, out contentManager))
            {
                lock (_mapExt)
                {
                    _mapExt.TryGetValue(path, out contentManager);
                }
            }

            if (contentManager != null)
            {
                contentManager.Resource.UnLoad();
            }
            else
            {
                Log.Warn(LogCategory.Resources | LogCategory.Dispose, string.Format("Failed to unload content manager[{0}], because it doesn't exist", path));
            }
        }

        public bool ContentManagerExists(string path)
        {
            if (_map.ContainsKey(path)) return true;
            lock (_mapExt)
            {
                return _mapExt.ContainsKey(path);
            }
        }

        /// <summary>
        /// Disposes only the root manager; external managers are disposed individually through
        /// RemoveExternalResource.
        /// </summary>
        public void Dispose()
        {
            _rootContentManager.Dispose();
        }
    }

    /// <summary>
    /// Wraps a resource with a release callback. Dispose runs only that callback, and the wrapped
    /// resource itself is not disposed here.
    /// </summary>
    public class OwnedResource<T> : IDisposable
    {
        public readonly T Resource;
        private readonly Action _onDisposeAction;

        public OwnedResource(T resource, Action onDisposeAction)
        {
            Resource = resource;
            _onDisposeAction = onDisposeAction;
        }

        public void Dispose()
        {
            _onDisposeAction();
        }
    }

    /// <summary>
    /// Pairs a resource with a mutable usage count. It is shared by reference between the maps and
    /// the release closures, so all of them see the same count.
    /// </summary>
    class Counter<T>
    {
        public readonly T Resource;
        public int UsageCount;

        public Counter(T resource)
        {
            Resource = resource;
        }

        public override string ToString()
        {
            return string.Format("Counter of {0}: {1}", Resource, UsageCount);
        }

    }
}
