/*
 * Holds shared helpers for finding stacks of matching icons in the visible reel area. The reels
 * are flattened into a row-major list, whose OrdinalNumber doubles as the index into that list.
 * Rectangular blocks are cut from the list by width, and a block's icon is decided with wilds
 * allowed to stand in for one other icon. Win-line checks compare ordinals against
 * WinLinesIconCollection, which must be filled before those checks run.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero;
using ReelsEngine.BaseGame.ReelNetAPI;

namespace BRITEVEX.Machines.Slots.Games.Common.SuperStacks
{
	public abstract class BaseStackDetector
	{
		protected const int EmptyIconId = -1;

		protected Size MinStackSize;
		protected Size ReelAreaSize;
		protected List<int> WildIconIds;
		protected List<int> WinLinesIconCollection;

		protected BaseStackDetector(Size minStackSize, Size reelAreaSize, List<int> wildIconIds)
		{
			MinStackSize = minStackSize;
			ReelAreaSize = reelAreaSize;
			WildIconIds = wildIconIds;
		}

		protected List<IconInfo> ConvertViewReelsToPlainList(List<List<int>> viewReels)
		{
			var plainIconList = new List<IconInfo>();
			for (var reelId = 0; reelId < viewReels.Count; reelId++)
			{
				for (var iconId = 0; iconId < viewReels[reelId].Count; iconId++)
				{
					plainIconList.Add(new IconInfo
					{
						IconId = viewReels[reelId][iconId],
						ReelId = reelId,
						RowId = iconId,
						OrdinalNumber = iconId * viewReels.Count + reelId
					});
				}
			}

			// Sorting by row-major ordinal makes list index equal OrdinalNumber when every reel
			// has the same height: with 5 reels, reel 2 row 1 gets 1*5+2 = 7.
			plainIconList = plainIconList.OrderBy(p => p.OrdinalNumber).ToList();

			return plainIconList;
		}

		protected List<IconInfo> SelectIconSubgroup(List<IconInfo> sourceList, Point position, Size subGroupSize)
		{
			var selectedIcons = new List<IconInfo>();
			for (var row = position.Y; row < position.Y + subGroupSize.Height; row++)
			{
				// The row stride is ReelAreaSize.Width, so it must equal the reel count; a 2x3
				// block at (1,0) on 5 reels takes indices 1-2, 6-7 and 11-12.
				selectedIcons.AddRange(sourceList.GetRange((position.X + row * ReelAreaSize.Width), subGroupSize.Width));
			}

			return selectedIcons;
		}

		protected virtual int GetSuperStackIconId(List<IconInfo> iconsList)
		{
			if (iconsList == null || !iconsList.Any())
			{
				return EmptyIconId;
			}

			var iconIds = iconsList.Select(p => p.IconId).Distinct().ToList();
			if (iconIds.Count == 1)
			{
				return iconIds[0];
			}

			// A mixed block keeps a single icon only when the wilds stand in for it: {7, wild}
			// gives 7, all wilds give the first wild, and two non-wild ids give EmptyIconId.
			var nonWildIcons = iconIds.Except(WildIconIds).ToList();
			switch (nonWildIcons.Count)
			{
			case 0:
				return GetWildIcon();
			case 1:
				return nonWildIcons[0];
			default:
				return EmptyIconId;
			}
		}

		protected virtual bool WinLinesContainStackIcons(IEnumerable<IconInfo> stack)
		{
			return stack.All(p => IsWinLineIcon(p.OrdinalNumber));
		}

		protected bool IsWinLineIcon(int drawId)
		{
			return WinLinesIconCollection.Contains(drawId);
		}

		protected bool IsWild(int iconId)
		{
			return WildIconIds.Contains(iconId);
		}

		protected int GetIconIdForStackedWild(List<Line> winLines, List<IconInfo> viewReels)
		{
			var iconId = GetWildIcon();
			var maxWinAmount = winLines.Max(p => p.WinAmount);
			// Takes the highest-paying line and, on ties, the one with more positions. It then
			// reads that line's icons by position from the flattened list. An empty winLines makes
			// this chain throw.
			var nonWildIcons = winLines
				.Where(p => p.WinAmount == maxWinAmount)
				.OrderByDescending(p => p.IconsIndexes.Count)
				.First()
				.IconsIndexes
				.Select(p => viewReels[p].IconId)
				.Except(WildIconIds)
				.ToList();

			if (nonWildIcons.Count > 0)
			{
				iconId = nonWildIcons[0];
			}

			return iconId;
		}

		protected IEnumerable<IconInfo> GetAdditionalStackItems(IEnumerable<IconInfo> iconList,
			SuperStackDescription superStackDescription)
		{
			var plusItems = new List<IconInfo>();
			var remainder = iconList.Except(superStackDescription.StackIcons).ToList();
			if (remainder.Count > 0)
			{
				plusItems.AddRange(remainder.Where(p => IconIsSurroundingForStack(p, superStackDescription)));
			}

			return plusItems;
		}

		protected bool IconIsSurroundingForStack(IconInfo icon, SuperStackDescription superStackDescription)
		{
			return (icon.IconId == superStackDescription.IconId || IsWild(icon.IconId)) && IsWinLineIcon(icon.OrdinalNumber);
		}

		protected virtual int GetWildIcon()
		{
			return WildIconIds[0];
		}
	}
}
