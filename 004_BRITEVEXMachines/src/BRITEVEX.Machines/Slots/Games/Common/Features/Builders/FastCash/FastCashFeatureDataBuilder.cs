/*
 * Builds the fast cash feature model for one game field. It takes the response icons on that field
 * whose id is in the configured set. It gives each icon the win of the first win line that covers
 * its position, and sums these into a total. The virtual steps let subclasses change how items and
 * the model are created. When no icon matches, the model is null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ReelsEngine.BaseGame.ReelNetAPI;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.FastCash;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Builders.FastCash
{
	public class FastCashFeatureDataBuilder : FeatureDataBuilderBase
	{
		protected readonly int[] FastCashIconIndexes;
		protected readonly int GameFieldIndex;

		public FastCashFeatureDataBuilder(int gameFieldIndex, params int[] fastCashIconIndexes)
		{
			// At least one icon id is needed, because an empty set would never match any icon.
			if (fastCashIconIndexes == null || fastCashIconIndexes.Length == 0)
			{
				throw new ArgumentException("Parameter 'fastCashIconIndexes' can't be null or empty.");
			}

			GameFieldIndex = gameFieldIndex;
			FastCashIconIndexes = fastCashIconIndexes;
		}

		public override IFeatureModelDto CustomCalculateModelDto(IResponseFeatureContext featureContext)
		{
			return CustomCalculateModelDtoCore(featureContext);
		}

		public override IFeatureViewDto CustomCalculateViewDto(IFeatureModelDto featureModelDto)
		{
			return (FastCashFeatureModelDto) featureModelDto;
		}

		#region Fast cash logic here

		protected virtual IFeatureModelDto CustomCalculateModelDtoCore(IResponseFeatureContext featureContext)
		{
			FastCashFeatureModelDto featureModelDto = null;
			var totalWin = 0.0;

			// Both filters must pass: the icon is on this builder's field and its id appears in
			// FastCashIconIndexes.
			var fastCashIcons = featureContext.CurrentResponse.Icons
			                                  .Where(icon => icon.GameFieldIndex == GameFieldIndex)
			                                  .Where(icon => Array.IndexOf(FastCashIconIndexes, icon.IconId) > -1);

			var winLines = featureContext.GetCurrentWinLines();

			var fastCashFeatureInfos = new List<FastCashFeatureItemInfo>();
			foreach (var fastCashIcon in fastCashIcons)
			{
				fastCashFeatureInfos.Add(CreateFastCashItemInfo(winLines, fastCashIcon));
				// Last is the item added just above, so the total grows by each icon's win.
				totalWin += fastCashFeatureInfos.Last().WinAmount;
			}

			// With no matching icons the method returns null rather than an empty model.
			if (fastCashFeatureInfos.Count > 0)
			{
				featureModelDto = CreateFastCashFeatureDto(totalWin, fastCashFeatureInfos);
			}

			return featureModelDto;
		}

		protected virtual FastCashFeatureModelDto CreateFastCashFeatureDto(
			double totalWin, List<FastCashFeatureItemInfo> fastCashFeatureItemInfos)
		{
			return new FastCashFeatureModelDto(totalWin, fastCashFeatureItemInfos.ToArray());
		}

		protected virtual FastCashFeatureItemInfo CreateFastCashItemInfo(
			IReadOnlyList<Line> winLines, ReelLinePositionIconInfo icon)
		{
			var fastCashWinAmount = GetFastCashWinAmount(winLines, icon);
			return new FastCashFeatureItemInfo(icon.IconId, icon.Position, icon, fastCashWinAmount);
		}

		protected double GetFastCashWinAmount(IReadOnlyList<Line> winLines, ReelLinePositionIconInfo icon)
		{
			var fastCashWinAmount = 0.0;

			// Only the first line that covers the position counts. For example, if position 7 is
			// on line A winning 5 and line B winning 10, with A listed first, the result is 5.
			// With no covering line, the result stays 0.
			var fastCashFeatureLine = winLines.FirstOrDefault(line => line.IconsIndexes.Contains(icon.Position));
			if (fastCashFeatureLine != null)
			{
				fastCashWinAmount = fastCashFeatureLine.WinAmount;
			}

			return fastCashWinAmount;
		}

		#endregion
	}
}
