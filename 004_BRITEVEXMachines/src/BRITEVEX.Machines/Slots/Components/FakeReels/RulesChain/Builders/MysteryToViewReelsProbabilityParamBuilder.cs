/*
 * For each view reel of the current spin response, chooses which icon the mystery symbol should
 * turn into and returns one SymbolBySymbolPerReelDto keyed by view reel index. Build first stores
 * the "CurrentReplaceSource" list in a field, which the helpers then read, so that field only
 * holds data from the latest Build. Build returns null when the source or a SpinResponseEx
 * response is missing.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Linq.Extras;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Dto;

namespace BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Builders
{
	public class MysteryToViewReelsProbabilityParamBuilder : AbstractRuleParamsBuilder
	{
		private readonly int _mysterySymbolId;

		private readonly Random _random;

		/// <summary>
		/// Set on every Build and read by GetIconToReplace; it holds the icons the mystery symbol
		/// may become.
		/// </summary>
		private IReadOnlyList<int> _actualIcons;

		public MysteryToViewReelsProbabilityParamBuilder(int mysterySymbolId, Random random)
		{
			_mysterySymbolId = mysterySymbolId;
			_random = random;
		}

		public override object Build(IRuleData source)
		{
			SymbolBySymbolPerReelDto result = null;
			if (source != null)
			{
				_actualIcons = source.GetDataValue("CurrentReplaceSource") as IReadOnlyList<int>;
				SpinResponseEx spinResponse = source.GetDataValue("CurrentResponse") as SpinResponseEx;
				if (spinResponse != null)
				{
					result = CreateSymbolBySymbolPerReelDto(spinResponse);
				}
			}
			return result;
		}

		private SymbolBySymbolPerReelDto CreateSymbolBySymbolPerReelDto(SpinResponseEx spinResponse)
		{
			var dto = new SymbolBySymbolPerReelDto();
			for (int viewReelIndex = 0; viewReelIndex < GetReelsCount(spinResponse); viewReelIndex++)
			{
				var reelDto = new SymbolBySymbolDto();
				// Each reel gets its own map with a single entry: the mystery symbol id to the
				// chosen icon.
				reelDto.OldToNewIdsMap[_mysterySymbolId] = GetIconToReplace(GetViewReelIcons(spinResponse, viewReelIndex));
				dto.MappingPerReel[viewReelIndex] = reelDto;
			}
			
			return dto;
		}

		private int GetReelsCount(SpinResponseEx spinResponse)
		{
			return spinResponse.ViewReels.Count;
		}

		private List<int> GetViewReelIcons(SpinResponseEx spinResponse, int reel)
		{
			return spinResponse.ViewReels[reel];
		}

		/// <summary>
		/// Keeps only the view-reel icons that are in the allowed list and returns the most
		/// frequent one. For example, a view reel of [3, 5, 3, 7] with allowed [3, 7] leaves [3, 3,
		/// 7], so 3 is chosen. With no allowed icon on the reel, a random allowed icon is used
		/// instead.
		/// </summary>
		private int GetIconToReplace(IReadOnlyList<int> viewReel)
		{
			// Works on a copy so that RemoveAll never changes the response's view reel.
			var icons = new List<int>(viewReel);
			icons.RemoveAll(i => !_actualIcons.Contains(i));
			if (icons.Count > 0)
			{
				return GetViewReelIconWithMaxFrequency(icons);
			}
			return GetRandomIdFromSource(_actualIcons);
		}

		private static int GetViewReelIconWithMaxFrequency(IReadOnlyList<int> viewReel)
		{
			return viewReel.GroupBy(s => s).MaxBy(i => i.Count()).First();
		}

		private int GetRandomIdFromSource(IReadOnlyList<int> source)
		{
			// Random.Next excludes its upper bound, so the index runs from 0 to Count - 1.
			return source[_random.Next(0, source.Count)];
		}
	}
}
