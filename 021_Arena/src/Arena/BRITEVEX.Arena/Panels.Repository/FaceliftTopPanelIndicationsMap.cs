/*
 * Keeps one shared, string-keyed map of ContainerNode values and guards every read and write with
 * a lock on that dictionary. SetIndicationsMap replaces the whole content, Clear empties it, and
 * TryGetIndicationsMap hands out a copy taken under the same lock. Readers therefore never hold
 * the live dictionary while another thread rewrites it.
 */
using System.Collections.Generic;
using BRITEVEX.Contracts.Arena;
using Evtero.Scene.V3;
using System.Linq;

namespace BRITEVEX.Arena.Panels.Repository
{
    public class FaceliftTopPanelIndicationsMap : IFaceliftTopPanelIndicationsMap
    {
        private readonly Dictionary<string, ContainerNode> _map;
        public FaceliftTopPanelIndicationsMap()
        {
            _map = new Dictionary<string, ContainerNode>();
        }

        public void SetIndicationsMap(Dictionary<string, ContainerNode> map)
        {
            lock (_map)
            {
                // Clearing first means the old map's entries are fully replaced. Because the
                // source is itself a dictionary, its keys are unique and Add cannot meet a
                // duplicate.
                _map.Clear();
                foreach (var pair in map)
                {
                    _map.Add(pair.Key, pair.Value);    
                }
            }
        }

        public void Clear()
        {
            lock (_map)
            {
                _map.Clear();
            }
        }

        public bool TryGetIndicationsMap(out IDictionary<string, ContainerNode> map)
        {
            if (_map == null)
            {
                map = null;
                return false;
            }
            lock (_map)
            {
                // The caller gets a snapshot, so a later SetIndicationsMap or Clear does not
                // change a map that was already returned.
                map = _map.ToDictionary(p => p.Key, p => p.Value);
            }
            return true;
        }
    }
}
