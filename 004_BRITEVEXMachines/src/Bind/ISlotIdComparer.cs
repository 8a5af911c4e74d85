using System.Collections.Generic;

namespace BRITEVEX.Machines.Bind
{
    /// <summary>
    /// Compares machine ids: the slot factory keys its machines with it (a feature's copy of a machine,
    /// e.g. an Adventures or SlotoClub id, finds the machine it was made from).
    /// </summary>
    public interface ISlotIdComparer : IEqualityComparer<int>
    {
    }
}
