/*
 * Hands a render component an icon comparer factory for the engine at the given index. This lets
 * separate engines be given separate factories.
 */
using BRITEVEX.Machines.Slots.Games.Common.IconComparers.IconComparerFactory.Contracts;

namespace BRITEVEX.Machines.Slots.Components.MultiEngine.Contract
{
    public interface IIconRenderObjectComponent
    {
        void SetIconComparerFactory(int engineIndex, IIconComparerFactory iconComparerFactory);
    }
}
