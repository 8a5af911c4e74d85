/*
 * Marker for an equality comparer over int values that adds no members.
 */
using System.Collections.Generic;

namespace BRITEVEX.Machines.Bind
{
    public interface ISlotIdComparer : IEqualityComparer<int>
    {
    }
}
