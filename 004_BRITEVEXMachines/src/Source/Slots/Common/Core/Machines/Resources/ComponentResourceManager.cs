/*
 * Cache of scene nodes keyed by path, for a component that builds its resources once and reuses
 * them. Build and TryBuild create and store nodes, and Get and TryGet look them up. Initialize and
 * Deinitialize forward to every stored node. Dispose detaches any node still in a parent, disposes
 * it and empties the cache.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using ContentSystem;
using Evtero.Scene.V3;

namespace BRITEVEX.Machines.Resources
{
    public class ComponentResourceManager : IDisposable
    {
        private readonly Dictionary<string, AbstractNode> _resources = new Dictionary<string, AbstractNode>();

        public bool HasResources { get { return _resources.Count > 0; } }

        /// <summary>
        /// These properties do the translation lookup again on each read.
        /// </summary>
        public string youve_won { get { return BRITEVEX.TextResources.AppResources.TranslateString("youve_won"); } }

        public string collect { get { return BRITEVEX.TextResources.AppResources.TranslateString("collect"); } }

        public string you_still_have_number_of_bonuses { get { return BRITEVEX.TextResources.AppResources.TranslateString("you_still_have_number_of_bonuses"); } }

        public void Build(string path, Func<AbstractNode> buildFunc)
        {
            try
            {
                AbstractNode node;
                // A path that is already cached is not built again, so a second Build call with a
                // different buildFunc has no effect.
                if (!_resources.TryGetValue(path, out node))
                {
                    node = buildFunc();
                    _resources.Add(path, node);
                }
            }
            catch (ContentException ex)
            {
                // Only ContentException is wrapped; other exceptions from buildFunc pass through
                // unchanged.
                throw new ResourceMissingException(string.Format("Failed to build resource by path '{0}'", path), ex);
            }
        }

        public bool TryBuild(string path, Func<AbstractNode> buildFunc)
        {
            try
            {
                Build(path, buildFunc);
                return true;
            }
            catch (ResourceMissingException)
            {
                // Returns false only for a missing resource; other failures still throw.
                return false;
            }
        }

        public AbstractNode Get(string path)
        {
            AbstractNode node;
            if (!_resources.TryGetValue(path, out node))
            {
                // Breaks into an attached debugger before throwing, to point at the failing
                // lookup.
                if (Debugger.IsAttached)
                    Debugger.Break();

                throw new ResourceMissingException(string.Format("Failed to get resource by path '{0}'", path));
            }
            return node;
        }

        public AbstractNode TryGet(string path)
        {
            AbstractNode node;
            // Returns null for an unknown path instead of throwing.
            _resources.TryGetValue(path, out node);
            return node;
        }

        public void Initialize()
        {
            foreach (var pair in _resources)
                pair.Value.Initialize();
        }

        public void Deinitialize()
        {
            foreach (var pair in _resources)
                pair.Value.Deinitialize();
        }

        public void Dispose()
        {
            foreach (var node in _resources.Values)
            {
                // A node still attached to a parent triggers a debugger break. It is then removed
                // from that parent before it is disposed.
                var parent = node.Parent;
                if (parent != null)
                {
                    if (Debugger.IsAttached)
                        Debugger.Break();

                    parent.RemoveChild(node);
                }
                node.Dispose();
            }
            _resources.Clear();
        }
    }
}
