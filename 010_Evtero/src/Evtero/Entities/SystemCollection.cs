/*
 * Exposes the engine's live system list; Updateable returns a fresh array copy, so callers see the
 * current order but cannot change the list.
 */
using System.Collections.Generic;

namespace Evtero.Entities
{
    public class SystemCollection
    {
        private readonly List<AbstractSystem> _systems;

        internal SystemCollection(List<AbstractSystem> systems)
        {
            _systems = systems;
        }

        public IEnumerable<AbstractSystem> Updateable
        {
            get { return _systems.ToArray(); }
        }
    }
}
