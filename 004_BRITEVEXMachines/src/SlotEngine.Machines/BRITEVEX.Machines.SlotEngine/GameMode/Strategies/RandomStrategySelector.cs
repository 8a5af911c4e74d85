/*
 * Picks a strategy uniformly at random on each call, repeats allowed. Random.Next excludes its
 * upper bound, so the index stays in range. An empty list throws.
 */
using System;
using System.Collections.Generic;

namespace BRITEVEX.Machines.GameMode
{
    public class RandomStrategySelector : AbstractListStrategySelector
    {
        private readonly Random _rnd;

        public RandomStrategySelector(Random rnd, List<Strategy> strategies) : base(strategies)
        {
            _rnd = rnd;
        }

        public override Strategy GetNextStrategy()
        {
            return Strategies[_rnd.Next(0, Strategies.Count)];
        }
    }
}
