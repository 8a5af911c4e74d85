/*
 * Base for reel-set rules that draw random indexes and symbol ids from one Random given by the
 * caller.
 */
using System;
using System.Collections.Generic;
using BRITEVEX.Machines.Slots.Components.FakeReels.Models;

namespace BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Rules
{
  public abstract class AbstractRuleReplaceUseRandom : AbstractRulesChainHandler<IFakeReelSet>
  {
    protected readonly Random Random;

    protected AbstractRuleReplaceUseRandom(Random random)
    {
      Random = random;
    }
    
    /// <summary>
    /// Random.Next includes min and excludes max.
    /// </summary>
    protected int GetRandomIndex(int min, int max)
    {
      return Random.Next(min, max);
    }

    /// <summary>
    /// Picks one entry uniformly; the source must not be empty, or Random.Next(0, 0) returns 0 and
    /// indexing throws.
    /// </summary>
    protected int GetRandomIdFromSource(IReadOnlyList<int> source)
    {
      return source[GetRandomIndex(0, source.Count)];
    }
  }
}
