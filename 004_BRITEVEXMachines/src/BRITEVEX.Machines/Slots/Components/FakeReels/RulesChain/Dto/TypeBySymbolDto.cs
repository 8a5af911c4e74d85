/*
 * Maps a symbol type to the symbol id that every symbol of that type should take; the symbol's
 * type itself is not changed.
 */
using System.Collections.Generic;
using BRITEVEX.Machines.Slots.Components.FakeReels.Models;

namespace BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Dto
{
	public class TypeBySymbolDto
	{
		//Key = old type, Value = new id
		public readonly Dictionary<SymbolTypes, int> OldToNewIdsMap;

		public TypeBySymbolDto()
		{
			OldToNewIdsMap = new Dictionary<SymbolTypes, int>();
		}
	}

}
