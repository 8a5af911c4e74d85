/*
 * Maps resource ids from a configuration list to nodes in two scene trees, so later code can look
 * nodes up by id. LoadArt must run first. It stores both roots, walks the entries, reads each
 * entry's resId and searches the main scene before the popups scene. Get<T> only reads the
 * resulting dictionary. Dispose clears the dictionary and drops both roots.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using ContentSystem.Scenes;
using Evtero.Scene.V3;
using BRITEVEX.RemoteResourcesExtensions.Assets;

namespace BRITEVEX.Machines.SlotEngine.ArtEngine.Implementation
{
    public class ResourceManager : IDisposable
    {
        private readonly SceneFactory _sceneFactory;
        private readonly Dictionary<string, AbstractNode> _resources = new Dictionary<string, AbstractNode>();
        private AbstractNode _rootScene;
        private AbstractNode _popupsRootScene;

        public ResourceManager(SceneFactory sceneFactory)
        {
            _sceneFactory = sceneFactory;
        }

        /// <summary>
        /// Throws on the first entry with no resId or no matching node, and entries registered
        /// before it stay registered. A confDataRes that is not IEnumerable, including null, loads
        /// nothing but still replaces both roots. The dictionary is not cleared between calls, and
        /// a duplicate resId overwrites the earlier mapping.
        /// </summary>
        public void LoadArt(object confDataRes, AbstractNode rootScene, AbstractNode popupsRootScene, IRemoteAssetsHandler assetsHandler, CancellationToken token)
        {
            _rootScene = rootScene;
            _popupsRootScene = popupsRootScene;
            var entries = confDataRes as IEnumerable;
            if (entries == null)
                return;

            foreach (var entry in entries)
            {
                token.ThrowIfCancellationRequested();
                var resId = ResIdOf(entry);
                if (string.IsNullOrEmpty(resId))
                    throw new ArtEngineException("ResourceManager: a res entry has no resId");
                // The main scene wins: a node in the popups scene is used only when the main scene
                // has no node with that id.
                var node = Find(_rootScene, resId) ?? Find(_popupsRootScene, resId);
                if (node == null)
                    throw new ArtEngineException($"ResourceManager: no node '{resId}' in the machine's scenes");
                _resources[resId] = node;
            }
        }

        public T Get<T>(string resId) where T : class
        {
            AbstractNode node;
            // Returns null for a null id, an unknown id, or a node that is not a T.
            return resId != null && _resources.TryGetValue(resId, out node) ? node as T : null;
        }

        /// <summary>
        /// Accepts either a string-keyed dictionary or a JSON token. Anything else yields null,
        /// which LoadArt rejects as a missing resId.
        /// </summary>
        private static string ResIdOf(object entry)
        {
            var dict = entry as IDictionary<string, object>;
            if (dict != null)
                return dict.TryGetValue("resId", out var id) ? Convert.ToString(id) : null;
            var json = entry as JsonParser.Contract.IJsonToken;
            return json?["resId"]?.ToObject<string>();
        }

        /// <summary>
        /// Depth-first pre-order search that compares each node's Id converted to a string. The
        /// first match in child order is returned.
        /// </summary>
        private static AbstractNode Find(AbstractNode node, string id)
        {
            if (node == null)
                return null;
            if (node.Id.ToString() == id)
                return node;
            var children = node.Children;
            for (var i = 0; i < children.Count; i++)
            {
                var found = Find(children[i], id);
                if (found != null)
                    return found;
            }
            return null;
        }

        public void Dispose()
        {
            _resources.Clear();
            _rootScene = null;
            _popupsRootScene = null;
        }
    }
}
