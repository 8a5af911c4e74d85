/*
 * Base for strategy selectors that pick from a fixed list, with subclasses deciding the order. The
 * list is stored by reference.
 */
using System.Collections.Generic;

namespace BRITEVEX.Machines.GameMode
{
    public abstract class AbstractListStrategySelector : IStrategySelector
    {
        protected readonly List<Strategy> Strategies;
        public abstract Strategy GetNextStrategy();

        protected AbstractListStrategySelector(List<Strategy> strategies)
        {
            Strategies = strategies;
        }
    }
}
