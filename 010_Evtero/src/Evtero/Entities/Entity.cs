/*
 * An entity stores its components in two arrays sized to the engine's ComponentCapacity and
 * indexed by Index.Value: one holds the values, the other a presence flag. Filters depend only on
 * presence, so the engine is asked to refresh only when a flag flips.
 */
namespace Evtero.Entities
{
    public class Entity
    {
        private readonly Engine _engine;
        private readonly object[] _values;
        private readonly bool[] _present;

        public Entity(Engine engine)
        {
            _engine = engine;
            _values = new object[engine.ComponentCapacity];
            _present = new bool[engine.ComponentCapacity];
        }

        public Engine Engine
        {
            get { return _engine; }
        }

        public bool IsRegistered { get; internal set; }

        public bool Has(Index index)
        {
            return _present[index.Value];
        }

        public T Get<T>(Index index)
        {
            var value = _values[index.Value];
            // A missing or null component gives default(T); a stored value of another type throws
            // InvalidCastException.
            return value == null ? default(T) : (T)value;
        }

        public void Set<T>(Index index, T value)
        {
            _values[index.Value] = value;
            // Replacing the value of a component that is already present skips the refresh.
            // Setting null still marks the component present.
            if (!_present[index.Value])
            {
                _present[index.Value] = true;
                _engine.Refresh(this);
            }
        }

        public void AddComponent<T>(FastString name, T value)
        {
            Set(_engine.GetComponentIndex(name), value);
        }

        public void RemoveComponent(FastString name)
        {
            // Looking up an unknown name creates a new index, and throws once the engine's
            // capacity is full.
            var index = _engine.GetComponentIndex(name);
            _values[index.Value] = null;
            if (_present[index.Value])
            {
                _present[index.Value] = false;
                _engine.Refresh(this);
            }
        }

        public void Register()
        {
            _engine.Register(this);
        }

        public void Unregister()
        {
            _engine.Unregister(this);
        }
    }
}
