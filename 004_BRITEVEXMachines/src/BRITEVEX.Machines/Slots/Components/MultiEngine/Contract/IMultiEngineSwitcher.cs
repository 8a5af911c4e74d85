/*
 * Answers, for a game field id and a spin response, whether that field was active in the response
 * and whether it will be active after it. It also cuts one field's reels out of the full view grid
 * and builds a read-only list of reel, line and position icon info from a response.
 */
using System.Collections.Generic;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;

namespace BRITEVEX.Machines.Slots.Components.MultiEngine
{
	public interface IMultiEngineSwitcher
	{
		bool WasActiveGameField(int gameFieldId, SpinResponseEx response);
        bool WillBeActiveGameField(int gameFieldId, SpinResponseEx response);
		/// <summary>
		/// Takes the full grid plus a field id and returns that field's part as a list of int
		/// lists.
		/// </summary>
		List<List<int>> ExtractSubViewReels(int gameFieldId, List<List<int>> viewReels);
		IReadOnlyList<ReelLinePositionIconInfo> GenerateIcons(SpinResponseEx response);
	}
}
