/*
 * Loads typed resources through a ResourceFactory under a root path. Each result is cached by its
 * type and path, so repeated builds reuse the loaded object. TryBuild loads through reflection,
 * while Get reads only from the cache. The Unload methods deinitialize cached GameComponents; when
 * asked to dispose, they also dispose the objects and drop the entries. Unload() sets a flag that
 * makes later non-disposing single unloads return early. Initialize clears that flag and
 * reinitializes the cached components that are not disposed. Dispose is a full disposing unload.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ContentSystem.Resources;
using SYDENOR.Common.Resources;

namespace BRITEVEX.Machines.Resources
{
    public class ContentResourceManager : IResourceManager
    {
        private readonly ResourceFactory _resourceFactory;
        private readonly string _root;
        /// <summary>
        /// Cache of built resources keyed by type and path. Only TryBuild adds entries, and only
        /// disposing unloads remove them.
        /// </summary>
        private readonly Dictionary<Tuple<Type, string>, object> _loadedObjects = new Dictionary<Tuple<Type, string>, object>();
        private readonly object _unloadLock = new object();
        /// <summary>
        /// Resolves the factory's Load overload that takes one string, once per type. TryBuild
        /// closes it over T on every call.
        /// </summary>
        private static readonly System.Reflection.MethodInfo LoadMethod = typeof(ResourceFactory).GetMethod("Load", new[] { typeof(string) });
        /// <summary>
        /// Set by Unload() and cleared by Initialize(). While it is set, Unload&lt;T&gt; without
        /// dispose does nothing.
        /// </summary>
        private bool _isUnloaded;

        public ContentResourceManager(ResourceFactory resourceFactory, string root)
        {
            _resourceFactory = resourceFactory;
            _root = root;
        }

        public void Build<T>(string path)
        {
            // Build turns a failed TryBuild into a ResourceException naming the path and root.
            if (!TryBuild<T>(path))
            {
                throw new ResourceException(string.Format("Resource '{0}' wasn't loaded from '{1}'", path, _root));
            }
        }

        public bool TryBuild<T>(string path)
        {
            // The key pairs type and path, so one path built as two types is loaded and stored
            // twice.
            var key = Tuple.Create(typeof(T), path);

            object loaded;
            if (_loadedObjects.TryGetValue(key, out loaded))
            {
                var component = loaded as GameComponent;
                // A cached non-component always counts as built. A cached component counts only
                // while it is not disposed; a disposed one is evicted and loaded again.
                if (component == null || !component.IsDisposed)
                {
                    return true;
                }

                _loadedObjects.Remove(key);
            }

            object result;
            try
            {
                // Calls Load<T> on the factory by reflection, with the path joined to the root by
                // GetFullPath.
                result = LoadMethod.MakeGenericMethod(typeof(T)).Invoke(_resourceFactory, new object[] { GetFullPath(path) });
            }
            catch (Exception e) when (e is System.Reflection.TargetInvocationException || e is ArgumentException)
            {
                // Exceptions thrown inside Load arrive wrapped in TargetInvocationException.
                // Those, and ArgumentException, become false; any other exception propagates.
                return false;
            }

            // A null result, or one not of type T, counts as a failure and is not cached.
            if (!(result is T))
            {
                return false;
            }

            _loadedObjects[key] = result;
            return true;
        }

        public T Get<T>(string path) where T : class
        {
            object result;
            // Never loads. A missing entry, or one that does not cast to T, yields null.
            _loadedObjects.TryGetValue(Tuple.Create(typeof(T), path), out result);
            return result as T;
        }

        public Stream OpenStream(string path)
        {
            return _resourceFactory.OpenStream(GetFullPath(path));
        }

        public void Unload<T>(string path, bool dispose = false) where T : class
        {
            // After a global Unload, a non-disposing single unload is skipped, but a disposing one
            // still runs.
            if (_isUnloaded && !dispose)
            {
                return;
            }

            lock (_unloadLock)
            {
                var obj = Get<T>(path);
                if (obj == null)
                {
                    return;
                }

                var component = obj as GameComponent;
                if (component != null)
                {
                    // Components are deinitialized even without dispose, which leaves them cached
                    // for a later Initialize.
                    component.Deinitialize();
                }

                if (dispose)
                {
                    var disposable = obj as IDisposable;
                    if (disposable != null)
                    {
                        disposable.Dispose();
                    }

                    // Only a disposing unload removes the entry, so the next TryBuild loads the
                    // resource anew.
                    _loadedObjects.Remove(Tuple.Create(typeof(T), path));
                }
            }
        }

        public void Unload(bool dispose = false)
        {
            // Set even when dispose is false, so that Initialize later knows to reinitialize the
            // components.
            _isUnloaded = true;

            lock (_unloadLock)
            {
                foreach (var component in _loadedObjects.Values.OfType<GameComponent>())
                {
                    component.Deinitialize();
                }

                if (dispose)
                {
                    // An object that is both a GameComponent and IDisposable is first
                    // deinitialized and then disposed.
                    foreach (var disposable in _loadedObjects.Values.OfType<IDisposable>())
                    {
                        disposable.Dispose();
                    }

                    _loadedObjects.Clear();
                }
            }
        }

        public void Initialize()
        {
            // Does nothing unless a global Unload has happened since the last Initialize.
            if (!_isUnloaded)
            {
                return;
            }

            _isUnloaded = false;

            foreach (var component in _loadedObjects.Values.OfType<GameComponent>())
            {
                if (!component.IsDisposed)
                {
                    component.Initialize();
                }
            }
        }

        public void Dispose()
        {
            Unload(true);
        }

        private string GetFullPath(string path)
        {
            // Example: root "games/" with path "/reel.png" gives "games/reel.png". A null or empty
            // root leaves the path unchanged.
            return string.IsNullOrEmpty(_root) ? path : _root.TrimEnd('/') + "/" + path.TrimStart('/');
        }
    }
}
