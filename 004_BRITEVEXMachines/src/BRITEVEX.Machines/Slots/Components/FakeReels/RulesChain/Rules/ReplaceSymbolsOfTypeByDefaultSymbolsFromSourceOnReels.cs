/*
 * On the reel indexes given at construction only, turns each symbol that has the chosen type into
 * a default-type symbol with a random id from the source list. The rule data is ignored, and
 * nothing happens when the source or the reel list is null.
 */
using System;
using System.Collections.Generic;
using BRITEVEX.Machines.Slots.Components.FakeReels.Models;
using BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Dto;

namespace BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Rules
{
	public class ReplaceSymbolsOfTypeByDefaultSymbolsFromSourceOnReels : AbstractRuleReplaceUseRandom
	{
		private readonly SymbolTypes _replacedType;

		private readonly IReadOnlyList<int> _source;
		
		private readonly IReadOnlyList<int> _reelNumbers;

		public ReplaceSymbolsOfTypeByDefaultSymbolsFromSourceOnReels(SymbolTypes replacedType, IReadOnlyList<int> source, IReadOnlyList<int> reelNumbers, Random random) : base(random)
		{
			_replacedType = replacedType;
			_source = source;
			_reelNumbers = reelNumbers;
		}

		public override void Process(IFakeReelSet model, IRuleData data)
		{
			Replace(model);
		}

		private void Replace(IFakeReelSet model)
		{
			if(_source != null && _reelNumbers != null)
			{
				foreach (int number in _reelNumbers)
				{
					foreach (ISymbolInfo symbol in model[number])
					{
						// HasType is tested, but the whole type is then set to Default, so any
						// other type the symbol carried is dropped too.
						if(symbol.HasType(_replacedType))
						{
							symbol.Type = SymbolTypes.Default;
							symbol.Id = GetRandomIdFromSource(_source);
						}
					}
				}
			}
		}
	}
}
