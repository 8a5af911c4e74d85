/*
 * Turns the "BonusGameInfo" entry of the rule data, when it is a Dictionary<int, int>, into a
 * SymbolBySymbolDto whose old-to-new id map copies every pair; otherwise Build returns null.
 */
using System.Collections.Generic;
using BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Dto;

namespace BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Builders
{
	public class BonusGameInfoBuilder : AbstractRuleParamsBuilder
	{
		public override object Build(IRuleData source)
		{
			SymbolBySymbolDto dto = null;
			if (source != null)
			{
				Dictionary<int, int> bonusGameData = source.GetDataValue("BonusGameInfo") as Dictionary<int, int>;
				if (bonusGameData != null)
				{
					// The pairs are copied into the DTO's own dictionary, so later changes to the
					// rule data's dictionary do not reach the DTO.
					dto = new SymbolBySymbolDto();
					foreach (KeyValuePair<int, int> pair in bonusGameData)
					{
						dto.OldToNewIdsMap.Add(pair.Key, pair.Value);
					}
				}
			}
			return dto;
		}
	}
}
