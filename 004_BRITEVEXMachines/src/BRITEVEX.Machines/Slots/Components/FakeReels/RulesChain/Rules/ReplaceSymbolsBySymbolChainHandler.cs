/*
 * Reads a SymbolBySymbolDto from the rule data, under the configured key or
 * "SymbolBySymbolReplace" by default, and rewrites every fake-reel symbol whose id is a key of its
 * map. The rule does nothing when no such DTO is stored.
 */
using System.Linq;
using BRITEVEX.Machines.Slots.Components.FakeReels.Models;
using BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Dto;

namespace BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Rules
{
	public class ReplaceSymbolsBySymbolChainHandler : AbstractRulesChainHandler<IFakeReelSet>
	{
		private readonly string _id;

		public ReplaceSymbolsBySymbolChainHandler(string id = null)
		{
			_id = id;
		}

		public override void Process(IFakeReelSet model, IRuleData data)
		{
			Replace(model, data);
		}

		private void Replace(IFakeReelSet model, IRuleData data)
		{
			string id = _id ?? "SymbolBySymbolReplace";
			SymbolBySymbolDto dto = data.GetDataValue(id) as SymbolBySymbolDto;
			if (dto != null)
			{
				// Each symbol is visited once, so mappings are not chained: with {1→2, 2→3}, a
				// symbol with id 1 ends as 2, not 3.
				foreach (ISymbolInfo symbol in model.SelectMany(reel => reel.Where(symbol => dto.OldToNewIdsMap.ContainsKey(symbol.Id))))
				{
					symbol.Id = dto.OldToNewIdsMap[symbol.Id];
				}
			}
		}
	}
}
