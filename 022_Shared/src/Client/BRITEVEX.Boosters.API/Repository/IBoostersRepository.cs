/*
 * Booster store keyed by booster type: Set loads from a DTO, Add and Remove change single entries,
 * lookups go by type or class, ItemsChanged signals changes, and listings give active types, all
 * boosters and ordered expired entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Boosters.API.Model;
using BRITEVEX.Boosters.API.Model.Boosters;

namespace BRITEVEX.Boosters.API.Repository
{
	public interface IBoostersRepository
    {
        void Set(BoostersDto boosters);

        void Add(BoosterBase booster);

        void Remove(BoosterType boosterType);

        bool TryGet(BoosterType boosterType, out BoosterBase booster);

		T Get<T>() where T : BoosterBase;

		event Action ItemsChanged;

		List<BoosterType> GetActive();

        List<BoosterBase> GetBoostersList();

        IOrderedEnumerable<KeyValuePair<BoosterType, BoosterBase>> GetExpired();
    }
}
