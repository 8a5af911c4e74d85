/*
 * Reads the reel indexes to patch from the rule data under a key set at construction, so each spin
 * can target different reels. On those reels, each symbol with the given type loses that type and
 * gets a random id from the replacement source. The rule does nothing when the key is missing or
 * its value is not an IReadOnlyList<int>.
 */
using System;
using System.Collections.Generic;
using BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Dto;
using BRITEVEX.Machines.Slots.Components.FakeReels.Models;

namespace BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Rules
{
	public class ReplaceSymbolsOfTypeOnSpecifiedReels : AbstractRuleReplaceUseRandom
	{
		private readonly IReadOnlyList<int> _replacementSource;

		private readonly SymbolTypes _replacedType;

		private readonly string _reelIndexesDataKey;

		public ReplaceSymbolsOfTypeOnSpecifiedReels(IReadOnlyList<int> replacementSource, SymbolTypes replacedType, string reelIndexesDataKey, Random random) : base(random)
		{
			_replacementSource = replacementSource;
			_replacedType = replacedType;
			_reelIndexesDataKey = reelIndexesDataKey;
		}

		public override void Process(IFakeReelSet model, IRuleData data)
		{
			PatchReels(model, data);
		}

		private void PatchReels(IFakeReelSet model, IRuleData data)
		{
			IReadOnlyList<int> reels = ParseFeatureData(data);
			if(reels != null)
			{
				foreach (int reelNumber in reels)
				{
					foreach (ISymbolInfo symbol in model[reelNumber])
					{
						if(symbol.HasType(_replacedType))
						{
							// Only the given type is removed, unlike the variant that sets the
							// whole type to Default.
							symbol.RemoveType(_replacedType);
							symbol.Id = GetRandomIdFromSource(_replacementSource);
						}
					}
				}
			}
		}

		private IReadOnlyList<int> ParseFeatureData(IRuleData data)
		{
			return data.GetDataValue(_reelIndexesDataKey) as IReadOnlyList<int>;
		}
	}
}
