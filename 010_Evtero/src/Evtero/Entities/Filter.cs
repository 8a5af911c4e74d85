/*
 * A fixed set of component indexes, together with the set of registered entities that have all of
 * them.
 */
using System.Collections.Generic;

namespace Evtero.Entities
{
    public sealed class Filter
    {
        private readonly Index[] _indexes;

        internal Filter(Index[] indexes)
        {
            _indexes = indexes;
            Entities = new SetArray<Entity>();
        }

        internal SetArray<Entity> Entities { get; private set; }

        internal bool SameAs(Index[] indexes)
        {
            if (indexes.Length != _indexes.Length)
                return false;
            // Index has no equality override, so the set compares Index objects by reference; this
            // works because the engine hands out one object per name.
            var set = new HashSet<Index>(_indexes);
            foreach (var index in indexes)
            {
                if (!set.Contains(index))
                    return false;
            }
            return true;
        }

        public bool Matches(Entity entity)
        {
            // A filter with no indexes matches every entity.
            foreach (var index in _indexes)
            {
                if (!entity.Has(index))
                    return false;
            }
            return true;
        }

        internal void Refresh(Entity entity)
        {
            // Refresh both adds and removes, so the set stays in sync as long as every presence or
            // registration change calls it.
            if (entity.IsRegistered && Matches(entity))
                Entities.Add(entity);
            else
                Entities.Remove(entity);
        }
    }
}
