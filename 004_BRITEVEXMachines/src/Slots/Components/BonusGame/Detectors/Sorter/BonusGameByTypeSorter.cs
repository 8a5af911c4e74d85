/*
 * Orders detected bonus games by the position of their game type in a configured type list.
 */
using System;
using System.Collections.Generic;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Slots.Components.BonusGame.Detectors.Sorter.Contract;
using System.Linq;
using Linq.Extras;

namespace BRITEVEX.Machines.Slots.Components.BonusGame.Detectors.Sorter
{
    class BonusGameByTypeSorter : IBonusGameListSorter
    {
        private readonly string[] _sortingList;

        public BonusGameByTypeSorter(string[] sortingList)
        {
            _sortingList = sortingList;
        }

        public List<NreExternalGameInfo> Sort(List<NreExternalGameInfo> bonusList)
        {
            // OrderBy is stable, so bonuses whose types share a position keep their incoming
            // order.
            var sorted = bonusList.OrderBy(i => _sortingList.IndexOf(i.gameType));

            return sorted.ToList();
        }
    }
}
