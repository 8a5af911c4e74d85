/*
 * Maps old symbol ids to new ones. A dictionary passed to the constructor is used directly, not
 * copied.
 */
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Dto
{
	public class SymbolBySymbolDto
	{
		//Key = old id, Value = new id
		public readonly Dictionary<int, int> OldToNewIdsMap;

		public SymbolBySymbolDto(Dictionary<int, int> data = null)
		{
			OldToNewIdsMap = data ?? new Dictionary<int, int>();
		}
	}

}
