/*
 * Reorders a list of external game info entries and returns the resulting list.
 */
using System.Collections.Generic;
using BRITEVEX.GameNRE.Model;

namespace BRITEVEX.Machines.Slots.Components.BonusGame.Detectors.Sorter.Contract
{
    public interface IBonusGameListSorter
    {
        List<NreExternalGameInfo> Sort(List<NreExternalGameInfo> bonusList);
    }
}
