/*
 * Bridges the newer mini-game engine to the machine's resource and game interfaces. SceneProvider
 * and MinigameResourceManager both load scenes through an IResourceManager by building a path and
 * then getting the built object. MinigameResourceManager also remembers which file each loaded
 * SceneResource came from, so those objects can later be built or released by identity.
 * MiniGameNewEngineAdapter starts or restores a new-engine game and turns its outcome into a
 * one-time MiniGameResult task.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Autofac;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.SceneV2.Resource;
using NewMinigameEngine.Core;
using BRITEVEX.Machines.Controllers.PreloaderResults;
using BRITEVEX.Machines.Resources;
using BRITEVEX.Shared.API.Model.GameNRE;
using BRITEVEX.Shared.Logging;
using XLog;

namespace BRITEVEX.Machines.MiniGames.Infra
{
    /// <summary>
    /// Scene loader whose failures are ignored once Dispose has begun. It owns its resource manager
    /// and unloads it on Dispose.
    /// </summary>
    internal class SceneProvider : ISceneProvider
    {
        private readonly IResourceManager _resourceManager;
        private readonly System.Threading.CancellationTokenSource _cancellationToken;

        public SceneProvider(IResourceManager resourceManager)
        {
            _resourceManager = resourceManager;
            _cancellationToken = new System.Threading.CancellationTokenSource();
        }

        public SceneObject LoadAndBuildScene(string path)
        {
            try
            {
                // Drops everything up to and including the first slash: "bonus/scenes/main"
                // becomes "scenes/main". A path with no slash gives IndexOf -1, so it stays
                // unchanged.
                path = path.Substring(path.IndexOf("/", StringComparison.Ordinal) + 1);
                _resourceManager.Build<SceneObject>(path);
            }
            catch
            {
                // After Dispose has cancelled the token, build errors are swallowed and Get is
                // still called. Before that, every error is rethrown.
                if (_cancellationToken.IsCancellationRequested)
                {
                    //do nothing, just continue
                }
                else
                {
                    throw;
                }
            }

            return _resourceManager.Get<SceneObject>(path);
        }

        public Task<SceneObject> LoadAndBuildSceneAsync(string path)
        {
            // Wraps the synchronous load in TaskUtils.Run with no cancellation token, so the only
            // way to stop it is Dispose's flag.
            return TaskUtils.Run(() => LoadAndBuildScene(path), System.Threading.CancellationToken.None);
        }

        public void Dispose()
        {
            // Cancelling before unloading means loads that fail because of the unload are
            // swallowed instead of rethrown.
            _cancellationToken.Cancel();
            _resourceManager.Unload(true);
        }
    }

    /// <summary>
    /// Presents a new-engine mini-game as an IMiniGame whose Result task completes once the game
    /// either finishes starting or produces its own result.
    /// </summary>
    public class MiniGameNewEngineAdapter : IMiniGame
    {
        private readonly MiniGameBaseNewEngine _miniGame;
        private readonly CommonResponse _startResponse;

        /// <summary>
        /// Completed only by Start, so Result stays pending until Start has run.
        /// </summary>
        readonly TaskCompletionSource<MiniGameResult> _completionSource = new TaskCompletionSource<MiniGameResult>();

        public int GameId { get; set; }

        public Task<MiniGameResult> Result { get { return _completionSource.Task; } }

        public MiniGameNewEngineAdapter(NewBonusPreloaderResult result)
        {
            _miniGame = result.MiniGameInstance;
            _startResponse = result.StartResponse;
        }

        /// <summary>
        /// A restored bonus runs OnRestore and anything else runs OnStart. That task then races the
        /// game's Result task, and whichever finishes first decides the outcome. If the winning
        /// task is a Task&lt;Result&gt;, its IsShare flag is used. If it is not, the result reports
        /// isShare false. Start is meant to run once, because a second SetResult would throw
        /// InvalidOperationException.
        /// </summary>
        public async void Start()
        {
            var tasks = new Task[2];

            if (_startResponse.GetState() == BonusState.Restored)
            {
                tasks[0] = _miniGame.OnRestore();
            }
            else
            {
                tasks[0] = _miniGame.OnStart();
            }

            tasks[1] = _miniGame.Result;

            var completed = await Task.WhenAny(tasks);

            var result = completed as Task<Result>;

            var isShare = result != null && result.Result.IsShare;

            _completionSource.SetResult(new MiniGameResult(isShare));
        }

        /// <summary>
        /// Disposes only the wrapped game. A pending Result task is left as it is.
        /// </summary>
        public void Dispose()
        {
            _miniGame.Dispose();
        }
    }

    /// <summary>
    /// Resource manager for new-engine mini-games that maps loaded SceneResource objects back to
    /// their files, so they can be built as scenes or released later.
    /// </summary>
    public class MinigameResourceManager : MinigameEngine.Infrastructure.Interface.IResourceManager, IResourceLoader
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("MinigameResourceManager");

        private readonly IResourceManager _machinesReourceManager;

        /// <summary>
        /// Object-to-file-path cache, filled only by LoadResource. BuildScene and
        /// Clear(SceneObject) depend on it.
        /// </summary>
        private readonly System.Collections.Generic.Dictionary<object, string> _objectCache = new System.Collections.Generic.Dictionary<object, string>();

        public MinigameResourceManager(IResourceManager machinesReourceManager)
        {
            _machinesReourceManager = machinesReourceManager;
        }

        private readonly string[] _pathsToLoad;

        /// <summary>
        /// Builds a ContentResourceManager rooted at customRoot, or at the factory's config folder
        /// when customRoot is null, and keeps the paths to preload.
        /// </summary>
        public MinigameResourceManager(MachinesSceneFactory sceneFactory, string[] pathsToLoad, string customRoot = null)
            : this(new ContentResourceManager(sceneFactory.ResourceFactory, customRoot ?? sceneFactory.ResourceFactory.GetConfigFolder()))
        {
            _pathsToLoad = pathsToLoad;
        }

        /// <summary>
        /// Builds each preset path. Does nothing when the instance was made with the
        /// single-argument constructor, which leaves _pathsToLoad null.
        /// </summary>
        void IResourceLoader.Load(IResourceBuilder resourceBuilder)
        {
            if (_pathsToLoad == null)
            {
                return;
            }

            foreach (var path in _pathsToLoad)
            {
                _machinesReourceManager.Build<SceneObject>(path);
            }
        }

        /// <summary>
        /// The source must have come from LoadResource on this instance. Otherwise it has no cached
        /// path and InvalidDataException is thrown.
        /// </summary>
        public SceneObject BuildScene(SceneResource source)
        {
            var path = GetPath(source);

            if (path == null)
            {
                throw new InvalidDataException();
            }

            _machinesReourceManager.Build<SceneObject>(path);

            return _machinesReourceManager.Get<SceneObject>(path);
        }

        public SceneResource LoadResource(string sceneFile)
        {
            _machinesReourceManager.Build<SceneResource>(sceneFile);
            var resource = _machinesReourceManager.Get<SceneResource>(sceneFile);

            // Indexer assignment, so loading the same file again overwrites the entry instead of
            // throwing.
            _objectCache[resource] = sceneFile;

            return resource;
        }

        /// <summary>
        /// Unlike LoadResource, the returned scene is not added to the cache.
        /// </summary>
        public SceneObject LoadScene(string sceneFile, string key = "root")
        {
            Log.Info(LogCategory.Machine | LogCategory.Resources | LogCategory.Init, string.Format("Load scene: {0}", sceneFile));
            _machinesReourceManager.Build<SceneObject>(sceneFile);

            return _machinesReourceManager.Get<SceneObject>(sceneFile);
        }

        public void Clear(string sceneFile)
        {
            // Takes only the first cache entry whose path matches. The default pair's null key
            // means there is nothing to remove.
            var result = _objectCache.FirstOrDefault(kv => kv.Value == sceneFile).Key;
            if (result != null)
            {
                _objectCache.Remove(result);
            }

            var sceneObject = _machinesReourceManager.Get<SceneObject>(sceneFile);
            if (sceneObject != null)
            {
                // The content manager is captured before the scene is unloaded so that it can
                // still be unloaded afterwards.
                var manager = sceneObject.ContentManager;
                _machinesReourceManager.Unload<SceneObject>(sceneFile, true);
                manager.UnLoad();
            }
        }

        /// <summary>
        /// The path is found only if this exact object is a cache key. The final Remove is harmless
        /// when the entry is already gone.
        /// </summary>
        public void Clear(SceneObject sceneFile)
        {
            var path = GetPath(sceneFile);

            if (path != null)
            {
                Clear(path);
            }

            _objectCache.Remove(sceneFile);  
        }

        private string GetPath(object obj)
        {
            string result;
            _objectCache.TryGetValue(obj, out result);
            return result;
        }

        /// <summary>
        /// Drops every cached mapping and unloads everything the wrapped manager holds.
        /// </summary>
        public void Dispose()
        {
            _objectCache.Clear();
            _machinesReourceManager.Unload(true);
        }
    }
}
