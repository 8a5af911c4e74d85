/*
 * A SceneFactory that loads a scene from the first of several candidate paths returned by an
 * IMultiPathResolver. Without a resolver, it tries only the requested path. A failed candidate is
 * logged at trace level and skipped. If no candidate yields a scene, a ContentException lists
 * every path tried and wraps the last error. The path that worked is reported back, so the base
 * class fetches the content manager of that folder.
 */
using System;
using System.Collections.Generic;
using ContentSystem.Resources;
using Evtero.Scene.V3;
using XLog;

namespace ContentSystem.Scenes
{
    public class MultiPathSceneFactory : SceneFactory
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("MultiPathSceneFactory");

        private readonly IMultiPathResolver _multiPathResolver;

        public MultiPathSceneFactory(ResourceFactory resourceFactory, IMultiPathResolver multiPathResolver)
            : base(resourceFactory)
        {
            _multiPathResolver = multiPathResolver;
        }

        /// <summary>
        /// CreateAndInitialize only loads and casts the node, so Initialize runs here, and only
        /// when initialize is true.
        /// </summary>
        public T Create<T>(string path, bool initialize) where T : AbstractNode
        {
            var node = CreateAndInitialize<T>(path);
            if (initialize)
                node.Initialize();
            return node;
        }

        public IEnumerable<string> ResolvePaths(string path)
        {
            return _multiPathResolver != null ? _multiPathResolver.Resolve(path) : new[] { path };
        }

        protected override AbstractNode LoadScene(string path, out string resolvedPath)
        {
            Exception lastError = null;
            var tried = new List<string>();
            foreach (var candidate in ResolvePaths(path))
            {
                // Repeated candidates are tried once: for a resolver that yields a, b, a, path a
                // is loaded only one time.
                if (tried.Contains(candidate))
                    continue;
                tried.Add(candidate);
                try
                {
                    var node = ResourceFactory.Load<AbstractNode>(candidate);
                    // A null result from Load counts as a miss: the loop moves on without
                    // recording an error.
                    if (node != null)
                    {
                        resolvedPath = candidate;
                        return node;
                    }
                }
                catch (Exception e)
                {
                    lastError = e;
                    Log.Trace("No scene at " + candidate + ": " + e.Message);
                }
            }

            resolvedPath = path;
            throw new ContentException(string.Format("Scene \"{0}\" not found (tried {1})", path, string.Join(", ", tried)),
                lastError);
        }
    }
}
