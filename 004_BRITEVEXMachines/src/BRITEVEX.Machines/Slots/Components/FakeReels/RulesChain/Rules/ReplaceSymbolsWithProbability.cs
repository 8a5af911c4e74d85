using System;
using System.Linq;
using System.Collections.Generic;
using BRITEVEX.Machines.Slots.Components.FakeReels.Models;
using BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Dto;

namespace BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Rules
{
	/// <summary>
	/// For each configured reel, changes symbols whose id is a key of the mapping into one of
	/// several destinations, each picked with its own probability. The constructor rewrites the
	/// per-symbol probabilities into running totals, and that order is what lets ReplaceReel pick a
	/// destination with a single random number.
	/// </summary>
	public class ReplaceSymbolsWithProbability : AbstractRuleReplaceUseRandom
	{
		private readonly Dictionary<int, DestinationWithProbability[]> _mapping;

		private readonly int[] _reels;

		public ReplaceSymbolsWithProbability(Dictionary<int, DestinationWithProbability[]> mapping, int[] reels, Random random) : base(random)
		{
			_mapping = mapping;
			_reels = reels;
			CorrectProbabilities();
		}

		public override void Process(IFakeReelSet model, IRuleData data)
		{
			ReplaceReelSet(model);
		}

		/// <summary>
		/// Rewrites the weights as running totals inside the caller's arrays: [0.2, 0.3] becomes
		/// [0.2, 0.5]. Elements are replaced, so the arrays the caller passed in now hold the
		/// totals.
		/// </summary>
		private void CorrectProbabilities()
		{
			foreach (KeyValuePair<int, DestinationWithProbability[]> pair in _mapping)
			{
				DestinationWithProbability[] destinations = pair.Value;
				double accumProbability = 0;
				for(int i = 0; i < destinations.Length; ++i)
				{
					destinations[i] = new DestinationWithProbability(destinations[i].Destination, destinations[i].Probability + accumProbability);
					accumProbability = destinations[i].Probability;
				}
			}
		}

		private void ReplaceReelSet(IFakeReelSet model)
		{
			foreach(int reelIndex in _reels)
			{
				ReplaceReel(model[reelIndex]);
			}
		}

		private void ReplaceReel(IFakeReel reel)
		{
			foreach (ISymbolInfo symbol in reel.Where(symbol => _mapping.Keys.Any(id => id == symbol.Id)))
			{
				// NextDouble returns a value in [0, 1). The first destination whose running total
				// is greater than the value is chosen: with [0.2, 0.5], 0.1 picks index 0 and 0.3
				// picks index 1.
				double seed = Random.NextDouble();
				int destinationIndex = Array.FindIndex(_mapping[symbol.Id], arg => arg.Probability > seed);
				// When the totals sum to less than 1, a value at or above the last total (for
				// example 0.7 against 0.5) matches nothing, and the symbol keeps its id.
				if (destinationIndex != -1)
				{
					symbol.Id = _mapping[symbol.Id][destinationIndex].Destination;
				}
			}
		}
	}
}
