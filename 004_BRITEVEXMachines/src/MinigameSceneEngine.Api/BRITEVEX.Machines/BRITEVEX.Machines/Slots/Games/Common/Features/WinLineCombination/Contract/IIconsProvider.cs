/*
 * Extracts a read-only list of icon ids from a spin response.
 */
using System.Collections.Generic;
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.WinLineCombination.Contract
{
	public interface IIconsProvider
	{
		IReadOnlyList<int> GetIconsIds(SpinResponseEx response);
	}
}
