/*
 * Holds at most one booster per booster type and owns its lifetime. Put and Drop dispose whichever
 * instance leaves the map. Neither raises ItemsChanged, so callers make their changes and then
 * call RaiseItemsChanged once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Shared.Boosters.Models;

namespace BRITEVEX.Shared.Boosters
{
    public class BoostersRepository : Dictionary<BoosterTypes, BoosterBase>
    {
        /// <summary>
        /// Starts with an empty handler, so RaiseItemsChanged can invoke it without a null check.
        /// </summary>
        public event Action ItemsChanged = () => { };

        public T Get<T>() where T : BoosterBase
        {
            // Searches values by runtime type, not by key, and returns the first match in
            // dictionary order, or null when there is none.
            return Values.OfType<T>().FirstOrDefault();
        }

        public void Put(BoosterBase booster, BoosterTypes type)
        {
            BoosterBase old;
            // Putting the same instance again does not dispose it. Only a different booster under
            // the same key is disposed.
            if (TryGetValue(type, out old) && !ReferenceEquals(old, booster))
                old.Dispose();
            this[type] = booster;
        }

        public void Drop(BoosterTypes type)
        {
            BoosterBase old;
            // Dropping a type that is not present does nothing.
            if (TryGetValue(type, out old))
            {
                old.Dispose();
                Remove(type);
            }
        }

        public void RaiseItemsChanged()
        {
            ItemsChanged();
        }
    }
}
