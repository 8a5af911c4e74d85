/*
 * Holds entities, component indexes, filters and systems for an entity-component design. Component
 * names map to dense integer indexes below ComponentCapacity, and Entity uses that capacity to
 * size its per-component arrays. Filters are cached per set of indexes and kept current:
 * registering, unregistering or changing a component's presence calls Refresh, which updates every
 * filter's entity set. Systems live in a list sorted by UpdateOrder; Update runs them from an
 * array snapshot that is rebuilt only after the list changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Evtero.Entities
{
    public class Engine
    {
        /// <summary>
        /// Keyed by component name; each name gets one Index object, so every caller receives the
        /// same instance.
        /// </summary>
        private readonly Dictionary<FastString, Index> _indexes = new Dictionary<FastString, Index>();
        private readonly List<Filter> _filters = new List<Filter>();
        private readonly SetArray<Entity> _entities = new SetArray<Entity>();
        private readonly List<AbstractSystem> _systems = new List<AbstractSystem>();
        /// <summary>
        /// Update iterates this snapshot. Replacing it, rather than mutating it, means systems
        /// added or removed during an update take effect on the next one.
        /// </summary>
        private AbstractSystem[] _updating = new AbstractSystem[0];
        private bool _systemsChanged;

        public Engine(Game game, int componentCapacity)
        {
            Game = game;
            ComponentCapacity = componentCapacity;
            SystemCollection = new SystemCollection(_systems);
        }

        public SystemCollection SystemCollection { get; private set; }

        public Game Game { get; private set; }

        public int ComponentCapacity { get; private set; }

        public bool IsInitialized { get; private set; }

        public void Initialize()
        {
            IsInitialized = true;
        }

        public Index GetComponentIndex(FastString name)
        {
            Index index;
            if (!_indexes.TryGetValue(name, out index))
            {
                // Indexes run from 0 to capacity-1. With capacity 3, names a, b and c get 0, 1 and
                // 2, and a fourth new name throws, which keeps every index inside Entity's arrays.
                if (_indexes.Count >= ComponentCapacity)
                    throw new InvalidOperationException("Engine holds at most " + ComponentCapacity + " components; no room for " + name);
                index = new Index(_indexes.Count, name.ToString());
                _indexes.Add(name, index);
            }
            return index;
        }

        public Filter GetFilterByIndex(params Index[] indexes)
        {
            foreach (var existing in _filters)
            {
                // SameAs ignores order, so a filter on (a, b) is reused for (b, a).
                if (existing.SameAs(indexes))
                    return existing;
            }
            // Cloning keeps later changes to the caller's params array out of the filter. The new
            // filter is filled from all current entities before it is cached.
            var filter = new Filter((Index[])indexes.Clone());
            foreach (var entity in _entities.Array)
                filter.Refresh(entity);
            _filters.Add(filter);
            return filter;
        }

        public IArrayHolder<Entity> GetEntities(Filter filter)
        {
            return filter.Entities;
        }

        public IArrayHolder<Entity> GetAllEntities()
        {
            return _entities;
        }

        public void Update(GameTime time)
        {
            if (_systemsChanged)
            {
                _updating = _systems.ToArray();
                _systemsChanged = false;
            }
            foreach (var system in _updating)
                system.Update(time);
        }

        public void UnregisterEntity(Entity entity)
        {
            Unregister(entity);
        }

        internal void Register(Entity entity)
        {
            // Only an entity newly added to the set is marked and refreshed. The flag must be set
            // before Refresh, because filters admit only registered entities.
            if (!_entities.Add(entity))
                return;
            entity.IsRegistered = true;
            Refresh(entity);
        }

        internal void Unregister(Entity entity)
        {
            if (!_entities.Remove(entity))
                return;
            // Clearing the flag before Refresh makes every filter drop the entity.
            entity.IsRegistered = false;
            Refresh(entity);
        }

        internal void Refresh(Entity entity)
        {
            foreach (var filter in _filters)
                filter.Refresh(entity);
        }

        internal void AddSystem(AbstractSystem system)
        {
            if (_systems.Contains(system))
                return;
            _systems.Add(system);
            SortSystems();
        }

        internal void RemoveSystem(AbstractSystem system)
        {
            if (_systems.Remove(system))
                _systemsChanged = true;
        }

        internal void SortSystems()
        {
            // The copy is needed because OrderBy is lazy: ordering _systems itself after Clear
            // would yield nothing. OrderBy is stable, so systems with equal UpdateOrder keep their
            // insertion order.
            var sorted = new List<AbstractSystem>(_systems);
            _systems.Clear();
            _systems.AddRange(sorted.OrderBy(s => s.UpdateOrder));
            _systemsChanged = true;
        }
    }
}
