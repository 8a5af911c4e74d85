/*
 * Creates a comparer of ReelsEngine icon infos configured by slot parameters.
 */
using BRITEVEX.Machines.Slots.Info;

namespace BRITEVEX.Machines.Slots.Games.Common.IconComparers.IconComparerFactory.Contracts
{
    public interface IIconComparerFactory
    {
        System.Collections.Generic.IComparer<ReelsEngine.IconsInfo> Create(SlotParams slotParams);
    }
}
