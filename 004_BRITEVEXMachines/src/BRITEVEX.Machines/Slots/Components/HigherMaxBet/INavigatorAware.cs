/*
 * Lets a component expose the Navigator it holds through a read-only property.
 */
using BRITEVEX.CommonViews.Items;

namespace BRITEVEX.Machines.Slots.Components.HigherMaxBet
{
    public interface INavigatorAware
    {
        Navigator Navigator { get; }
    }
}
