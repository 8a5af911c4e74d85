using System.Collections.Generic;

namespace Evtero.Entities
{
    /// <summary>The systems registered in an <see cref="Engine"/>; <see cref="Updateable"/> lists them in update order.</summary>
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
