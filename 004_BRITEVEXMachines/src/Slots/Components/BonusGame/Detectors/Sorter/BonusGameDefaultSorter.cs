/*
 * Pass-through sorter that returns the same list, keeping bonuses in the order they were collected
 * from the response triggers.
 */
using BRITEVEX.GameNRE.Model;
using System.Collections.Generic;
using BRITEVEX.Machines.Slots.Components.BonusGame.Detectors.Sorter.Contract;

namespace BRITEVEX.Machines.Slots.Components.BonusGame.Detectors.Sorter
{
    class BonusGameDefaultSorter : IBonusGameListSorter
    {
		public List<NreExternalGameInfo> Sort(List<NreExternalGameInfo> bonusList)
		{
		    return bonusList;
		}
    }
}
