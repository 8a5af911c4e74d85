/*
 * Keeps a weighted list of destinations for each integer variant and picks one destination at
 * random per call. The pick has two steps. GetValueByProbability first chooses a probability value
 * using the shared Random. Then one index is drawn uniformly from the indexes that GetIndexes
 * returns for that value.
 */
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Dto;
using BRITEVEX.Machines.Slots.Components.Utils;

namespace BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Rules
{
  public class ProbabilitiesConfigurator
  {
    private readonly System.Random _random;
    private readonly Dictionary<int, DestinationWithProbability[]> _probabilitiesPerVariant;

    public ProbabilitiesConfigurator(System.Random random)
    {
      _random = random;
      _probabilitiesPerVariant = new Dictionary<int, DestinationWithProbability[]>();
    }
    
    /// <summary>
    /// Registers through AddIfKeyNotExists, so the dictionary holds at most one array per variant.
    /// </summary>
    public void Add(int variant, DestinationWithProbability[] probabilities)
    {
      _probabilitiesPerVariant.AddIfKeyNotExists(variant, probabilities);
    }

    public int[] GetVariants()
    {
      return _probabilitiesPerVariant.Keys.ToArray();
    }

    /// <summary>
    /// The variant must already have been added; the dictionary indexer throws KeyNotFoundException
    /// for an unknown key.
    /// </summary>
    public int GetRandomDestinationForVariant(int variant)
    {
      var destinationWithProbabilities = _probabilitiesPerVariant[variant];
      var probabilities =
        destinationWithProbabilities
          .Select(r => r.Probability)
          .ToArray();
      
      var val = probabilities.GetValueByProbability(_random);
      var indexes = probabilities.GetIndexes(val);
      // Random.Next excludes its upper bound, so every index in the list can be drawn.
      var idx = indexes[_random.Next(0, indexes.Count)];
      return destinationWithProbabilities.Select(r => r.Destination).ToArray()[idx];
    }
  }
}
