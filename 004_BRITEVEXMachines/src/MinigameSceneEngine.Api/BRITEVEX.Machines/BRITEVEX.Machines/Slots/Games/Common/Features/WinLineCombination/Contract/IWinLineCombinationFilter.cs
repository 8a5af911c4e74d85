/*
 * Decides from a combination info and slot parameters whether a win line passes the filter.
 */
using BRITEVEX.Machines.Networking.Infos;
using BRITEVEX.Machines.Slots.Info;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.WinLineCombination.Contract
{
	public interface IWinLineCombinationFilter
	{
		bool Filter(CombinationInfo line, SlotParams slotParams);
	}
}
