/*
 * Loads resources by type and path through a set of content managers, caches each result under a
 * type-and-path key and tracks its lifecycle. A path is served by the registered manager whose key
 * is its deepest matching prefix, or by the root manager otherwise. Unload deinitializes cached
 * game components and marks the manager unloaded; Initialize then re-initializes them; Dispose
 * disposes every disposable cached object and the root manager. Both unload methods share one
 * lock.
 */
namespace BRITEVEX.Machines.Resources
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;

    using Evtero;
    using Evtero.Content;
    using Evtero.Graphics;
    using Evtero.Scene;

    using SYDENOR.Common.Resources;

    using BRITEVEX.Shared.Logging;

    using XLog;

    public class MachineResourceManager : IResourceManager, IResourceBuilder
    {
        #region Constructors and Destructors

        public MachineResourceManager( IContentManager rootContentManager, Dictionary<string, IHierarchicContentManager> contentManagers )
        {
            _rootContentManager = rootContentManager;
            _contentManagers = contentManagers;
            _isUnloaded = false;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Used only to label the error raised by Build.
        /// </summary>
        public int GameId;

        #endregion

        #region Public Methods and Operators

        public bool TryBuild<T>( string path )
        {
            return TryBuild( typeof(T), path );
        }

        public void Build<T>( string path )
        {
            if( !TryBuild( typeof(T), path ) )
            {
                throw new ResourceException( string.Format( "Machine resource '{0}' wasn't loaded. Game: {1}", path, GameId ) );
            }
        }

        public T Get<T>( string path ) where T : class
        {
            // Returns null when nothing is cached for T and path; it does not trigger a load.
            return Get( typeof(T), path ) as T;
        }

        public Stream OpenStream( string path )
        {
            // Unlike TryBuild, the full path is passed on, not just the file name.
            var cm = GetContentManagersByPath( path ).FirstOrDefault( ) ?? _rootContentManager;
            return cm.OpenStream( path );
        }

        public void Dispose( )
        {
            foreach( var disposable in _loadedObjects.Values.OfType< IDisposable >( ) )
            {
                disposable.Dispose( );
            }

            _loadedObjects.Clear( );

            _rootContentManager.Dispose( );
        }

        public void Initialize( )
        {
            // Does nothing unless Unload(bool) ran since the last Initialize; disposed components
            // are skipped.
            if( !_isUnloaded )
            {
                return;
            }

            _isUnloaded = false;

            foreach( var component in _loadedObjects.Values.OfType< GameComponent >( ) )
            {
                if( !component.IsDisposed )
                {
                    component.Initialize( );
                }
            }
        }

        public void Unload< T >( string path, bool dispose = false ) where T : class
        {
            // Once everything is unloaded, only a disposing call gets through.
            if( _isUnloaded && !dispose )
            {
                return;
            }

            //This object should be unloaded with all references
            lock (_unloadLock)
            {
                var obj = Get< T >( path );

                if( obj == null )
                {
                    return;
                }

                var component = obj as GameComponent;
                if( component != null )
                {
                    // A component deinitialized here is not re-initialized by Initialize unless
                    // Unload(bool) has also run.
                    component.Deinitialize( );
                }

                if( dispose )
                {
                    if( obj is IDisposable )
                    {
                        ( (IDisposable)obj ).Dispose( );
                    }

                    // Without dispose, the object stays cached in its deinitialized state, so
                    // TryBuild still returns true for it.
                    _loadedObjects.Remove( new ResourceKey( typeof (T), path ) );
                }
            }
        }

        public void Unload( bool dispose = false )
        {
            // Set before the lock, so from this point Unload<T> calls that are not disposing
            // return at once.
            _isUnloaded = true;

            lock (_unloadLock)
            {
                // Keys are removed after the loop because changing a Dictionary while enumerating
                // it throws InvalidOperationException; objects that are not game components stay
                // cached.
                var removedKeys = new List<ResourceKey>( );

                foreach( var resourceKeyKVP in _loadedObjects )
                {
                    var component = resourceKeyKVP.Value as GameComponent;
                    if( component != null )
                    {
                        component.Deinitialize( );

                        if( dispose )
                        {
                            component.Dispose( );
                            removedKeys.Add( resourceKeyKVP.Key );
                        }
                    }
                }

                foreach( var key in removedKeys )
                {
                    _loadedObjects.Remove( key );
                }

                _rootContentManager.UnLoad( );
            }
        }

        #endregion

        #region Methods

        private object Get( Type type, string path )
        {
            object result;
            if( !_loadedObjects.TryGetValue( new ResourceKey( type, path ), out result ) )
            {
                return null;
            }

            if( result == null )
            {
                return null;
            }

            return result;
        }

        #endregion
        private bool TryBuild(Type type, string path)
        {
            var key = new ResourceKey(type, path);

            // A cached component or graphics resource that has been disposed is evicted and loaded
            // again; any other cached object counts as loaded.
            if (_loadedObjects.ContainsKey(key))
            {
                var loadedObject = Get(type, path);

                if (loadedObject is GameComponent)
                {
                    if (!((GameComponent)loadedObject).IsDisposed)
                    {
                        return true;
                    }
                    _loadedObjects.Remove(key);
                }
                else if (loadedObject is GraphicsResource)
                {
                    if (!((GraphicsResource)loadedObject).IsDisposed)
                    {
                        return true;
                    }
                    _loadedObjects.Remove(key);
                }
                else
                {
                    return true;
                }
            }

            var sw = Stopwatch.StartNew();

            try
            {
                var cmBases = GetContentManagersByPath(path).ToList();
                var cm = cmBases.FirstOrDefault() ?? _rootContentManager;

                // Only the file name reaches the manager: "reels/hd/a.png" loads "a.png" from the
                // manager registered for "reels/hd".
                var resource = cm.Load(type, Path.GetFileName(path), null);

                if (resource == null)
                {
                    // A null load is not cached, so a later call tries again.
                    return false;
                }

                var component = resource as SceneObject;
                if (component != null)
                {
                    // Scene objects are initialized before being cached.
                    component.Initialize();
                }

                _loadedObjects.Add(key, resource);

                return true;
            }
            finally
            {
                // Runs in finally, so the time is logged for success, failure and exceptions
                // alike.
                Log.Trace(LogCategory.Machine | LogCategory.Performance | LogCategory.Resources | LogCategory.Init,
                    string.Format("Loaded '{0}' @ '{1}' in {2}ms", type.Name, path, sw.ElapsedMilliseconds));
            }
        }

        #region Fields
        private readonly Dictionary<ResourceKey, object> _loadedObjects = new Dictionary<ResourceKey, object>();
        private readonly IContentManager _rootContentManager;
        private readonly Dictionary<string, IHierarchicContentManager> _contentManagers;
        private readonly object _unloadLock = new object();

        /// <summary>
        /// True between Unload(bool) and the next Initialize.
        /// </summary>
        private bool _isUnloaded;
        private static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger("MachineResourceManager", null);

        #endregion

        private IEnumerable<IContentManager> GetContentManagersByPath(string path)
        {
            // Requires the key plus '/' as a prefix, so key "a" matches "a/x" but not "ab/x"; keys
            // with more slashes come first, so "a/b" wins over "a" for "a/b/c.png".
            return _contentManagers.Where(kv => path.StartsWith(kv.Key + '/'))
                    .OrderByDescending(kv => kv.Key.ToCharArray().Where(c => c == '/').Count())
                    .Select(kv => kv.Value);

        }

        /// <summary>
        /// Dictionary key relying on ValueType's default equality, so two keys with the same Type
        /// and Path match.
        /// </summary>
        private struct ResourceKey
        {
            public ResourceKey( Type type, string path ) : this( )
            {
                Type = type;
                Path = path;
            }

            public Type Type { get; private set; }

            public string Path { get; private set; }
        }
    }
}
