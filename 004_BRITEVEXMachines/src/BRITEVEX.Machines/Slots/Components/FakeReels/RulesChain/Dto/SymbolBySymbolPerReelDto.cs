/*
 * Holds a separate old-to-new symbol id map for each reel, keyed by reel index.
 */
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Dto
{
	public class SymbolBySymbolPerReelDto
	{
		public readonly Dictionary<int, SymbolBySymbolDto> MappingPerReel;

		public SymbolBySymbolPerReelDto()
		{
			MappingPerReel = new Dictionary<int, SymbolBySymbolDto>();
		}
	}
}
