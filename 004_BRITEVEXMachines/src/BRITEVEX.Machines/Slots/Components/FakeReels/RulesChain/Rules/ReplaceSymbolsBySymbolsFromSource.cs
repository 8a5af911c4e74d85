/*
 * Gives every fake-reel symbol whose id is in the target list a new id drawn at random from the
 * source list. The rule data is ignored, and nothing happens when either list is null.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using BRITEVEX.Machines.Slots.Components.FakeReels.Models;
using BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Dto;

namespace BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Rules
{
	public class ReplaceSymbolsBySymbolsFromSource : AbstractRuleReplaceUseRandom
	{
		private readonly IReadOnlyList<int> _target;

		private readonly IReadOnlyList<int> _source;

		public ReplaceSymbolsBySymbolsFromSource(IReadOnlyList<int> target, IReadOnlyList<int> source, Random random) : base(random)
		{
			_target = target;
			_source = source;
		}

		public override void Process(IFakeReelSet model, IRuleData data)
		{
			Replace(model);
		}

		private void Replace(IFakeReelSet model)
		{
			if(_source != null && _target != null)
			{
				// Each matching symbol gets its own random draw, so two target symbols on one reel
				// can end with different ids.
				foreach (ISymbolInfo symbol in model.SelectMany(reel => reel.Where(symbol => _target.Any(id => id == symbol.Id))))
				{
					symbol.Id = GetRandomIdFromSource(_source);
				}
			}
		}
	}
}
